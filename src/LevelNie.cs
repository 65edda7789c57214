/*
 * Plays the opening camera scene and then hands over to the fire truck. After time seconds, a
 * screen flash starts, and 1.5 seconds later StartFireBrigade anchors the camera on the RCC car,
 * shows the mission text and arrows, and enables the car's audio and the drive controls. Both
 * steps are chained with Invoke by method name, so renaming either method breaks the chain without
 * an error.
 */
using UnityEngine;
using com.ootii.Cameras;
//This is a dummy class just to start the cameras animation
public class LevelNie : MonoBehaviour {
    public GameObject arrows,driveControls;
    /// <summary>
    /// time is also the delay before BlinkingScreen runs.
    /// </summary>
    public float time = 30.0f;  // s of starting animation
    void Start() {
        Invoke("BlinkingScreen", time);
    }
    void Update() {

    }
    void BlinkingScreen()
    {
        FindObjectOfType<GameManager>().BlinkingScreen();
        // The 1.5-second delay lets the screen flash before the view changes.
        Invoke("StartFireBrigade", 1.5f);
    }
    void StartFireBrigade()
    {
        // FindObjectOfType returns one active RCC car, and that car receives the camera anchor and
        // the audio.
        FindObjectOfType<CameraController>().Anchor = FindObjectOfType<RCC_CarControllerV3>().gameObject.transform;
        FindObjectOfType<MissionAI>().txtStory.text = "Follow arrows and reach to the Factory and finish fire";
        FindObjectOfType<MissionAI>().ShowBriefening();
        arrows.SetActive(true);
        FindObjectOfType<RCC_CarControllerV3>().gameObject.GetComponent<AudioSource>().enabled = true;
        driveControls.SetActive(true);
    }
}
