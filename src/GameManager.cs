using UnityEngine;

/// <summary>
/// Shows the level's full-screen blink and its end panels. Callers wait 1.5 s behind a blink
/// before they hand control over, so the blink hides again after that time.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject blinkingScreen;
    public GameObject levelCompletePanel;
    public GameObject gameOverPanel;

    public void BlinkingScreen()
    {
        blinkingScreen.SetActive(true);
        Invoke("HideBlinkingScreen", 1.5f);
    }

    void HideBlinkingScreen()
    {
        blinkingScreen.SetActive(false);
    }

    public void LevelComplete()
    {
        levelCompletePanel.SetActive(true);
    }

    public void GameOver()
    {
        gameOverPanel.SetActive(true);
    }
}
