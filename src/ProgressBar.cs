/*
 * Shows task progress as a percentage label and a fill image. The total comes from
 * MissionAI.taskToDo at Start. Each Progress call counts one finished task and tweens the fill
 * over 2 s while the label follows it. Once the threshold is reached, level 10 shows the credits
 * panel; other levels call LevelComplete after 2 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProgressBar : MonoBehaviour
{
    public GameObject progressBar;
    public GameObject zalrefenCredits;
    public GameObject allControls;
    public GameObject craneConstrols;

    public Text progressCount;
    public Image fillImage;

    public int totalObjects;
    float percentage;
    int currCount;

    private void Start()
    {
        progressBar.SetActive(true);
        totalObjects = FindObjectOfType<MissionAI>().taskToDo;
        currCount = 0;

        // Both operands are int, so this is integer division; with currCount 0 it gives 0 and the
        // label reads "0%".
        percentage = currCount / totalObjects;
        progressCount.text = percentage + "%";

        fillImage.fillAmount = percentage / 100f;
    }

    public void Progress(int completeValue)
    {
        currCount++;
        // Example: with 4 tasks, the third call gives 3 / 4 × 100 = 75, and the fill tweens to
        // 0.75.
        percentage = ((float)currCount / totalObjects) * 100f;

        // The raw value shows only until the first fill update replaces it with a truncated whole
        // percent.
        progressCount.text = percentage.ToString();

        fillImage.DOFillAmount(percentage / 100f, 2f).OnUpdate(() =>
        {
            progressCount.text = (int)(fillImage.fillAmount * 100f) + "%";

            // completeValue is a percentage threshold; callers pass 100 to finish only on the last
            // task. Completion is scheduled once, not on every step of the fill.
            if (percentage >= completeValue)
            {
                // In level 10 this block runs on every fill update once the threshold is reached,
                // and LevelComplete is not called from here.
                if (Preferences.Instance.Level == 10)
                {
                    zalrefenCredits.SetActive(true);
                    allControls.SetActive(false);
                    craneConstrols.SetActive(false);                    
                    FindObjectOfType<RCC_CarControllerV3>().gameObject.GetComponent<AudioSource>().enabled = false;
                }
                else if (!IsInvoking("WaitInComplete"))
                    Invoke("WaitInComplete", 2f);
            }
        }).WaitForCompletion();
    }

    void WaitInComplete()
    {
        FindObjectOfType<GameManager>().LevelComplete();
    }
}
