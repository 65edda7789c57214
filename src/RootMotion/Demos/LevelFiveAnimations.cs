/*
 * Plays a scripted opening through chained Invoke calls. At 20 seconds the screen flashes and the
 * phone rings. 1.5 seconds later the view switches to the simple camera. After 5 more seconds the
 * ringing stops and the character picks up the phone. After another 5 seconds the screen flashes
 * again, and 1.5 seconds later the fire machine is placed, given control and followed by the
 * camera. The whole sequence takes about 33 seconds from Start.
 */
using com.ootii.Cameras;
using RootMotion.FinalIK;

using UnityEngine;
using UnityEngine.UI;

namespace RootMotion.Demos
{


    /// <summary>
    /// Unity adds an InteractionSystem to this GameObject if it has none.
    /// </summary>
    [RequireComponent(typeof(InteractionSystem))]
    public class LevelFiveAnimations : MonoBehaviour
    {
        public GameObject camTarget;
        public CameraController camController;
        public GameManager GM;
        public AudioSource phoneSource;
        public GameObject fireMachine;
        public Transform fireBPosition;
        public GameObject ottiCamera, simpleCamera;
        public GameObject driveControls, arrows;
        void Start()
        {
            Invoke("SwitchToCharacter", 20.0f);
        }

        void SwitchToCharacter()
        {
            GM.BlinkingScreen();
            Invoke("ChangeNow", 1.5f);
            // The phone audio is enabled at the first flash and disabled in PickPhone.
            phoneSource.enabled = true;
        }
        void ChangeNow() {
            // Exactly one of the two camera objects is active at a time, and SwitchToFireMachine
            // switches them back.
            ottiCamera.SetActive(false);
            simpleCamera.SetActive(true);
            Invoke("PickPhone", 5.0f);
        }
        void PickPhone() {
            phoneSource.enabled = false;
            FindObjectOfType<ControllingCaharacter>().PickPhone();
            Invoke("BlinkingScreen", 5.0f);
        }
        void BlinkingScreen() {
            GM.BlinkingScreen();
            Invoke("SwitchToFireMachine", 1.5f);

        }
        void SwitchToFireMachine() {
            simpleCamera.SetActive(false);
            ottiCamera.SetActive(true);
            driveControls.SetActive(true);
            fireMachine.SetActive(true);
            fireMachine.GetComponent<RCC_CarControllerV3>().canControl = true;
           // The fire machine is activated and enabled for control before it is moved to
           // fireBPosition, taking both its position and its rotation.
           fireMachine.transform.position= fireBPosition.transform.position;
            fireMachine.transform.rotation = fireBPosition.transform.rotation;
            // The camera anchor moves to the fire machine so the drive controls follow it.
            FindObjectOfType<CameraController>().Anchor = fireMachine.transform;
            fireMachine.GetComponent<AudioSource>().enabled = true;
            arrows.SetActive(true);
        }
    }
}
