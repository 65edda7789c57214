/*
 * Rescue hand-off: when an object tagged "Loader" enters, the screen blinks, the car found in the
 * scene is given control, and 1.5 s later the camera anchors on it. The story is set to the
 * hospital drive, progress advances, drive controls and arrows appear and this character is
 * hidden. Entering "Final" advances progress.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class StrechCharacter : MonoBehaviour
{
    public GameObject hidCharacter;
    public GameObject driveControls;
    public GameObject arrows;

    private void OnTriggerEnter(Collider other)
    {
        print("Triggered with: " + other.name);
        if (other.gameObject.tag == "Loader")
        {
            FindObjectOfType<GameManager>().BlinkingScreen();
            // FindObjectOfType returns a single car, so this assumes the scene's first found RCC
            // controller is the ambulance.
            FindObjectOfType<RCC_CarControllerV3>().canControl = true;
            Invoke("SwitchToAmbulance", 1.5f);
        }
        else if (other.gameObject.name == "Final")
        {
            FindObjectOfType<ProgressBar>().Progress(100);
        }
    }

    void SwitchToAmbulance()
    {
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = FindObjectOfType<RCC_CarControllerV3>().gameObject.transform;
        FindObjectOfType<MissionAI>().txtStory.text = "Drive to the hospital by following arrows";
        FindObjectOfType<MissionAI>().ShowBriefening();
        FindObjectOfType<ProgressBar>().Progress(100);
        driveControls.SetActive(true);
        arrows.SetActive(true);
        hidCharacter.SetActive(false);
    }
}
