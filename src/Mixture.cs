/*
 * Controls this vehicle's spinning part, its unloading and its hand-offs to other machines. Update
 * spins rotatePart every frame, and reaching a "Destination" trigger stops the vehicle and
 * branches by level: level 5 parks it and offers an unload button, level 7 runs the pump sequence.
 * UnloadMixture tilts the part, starts the filling particles and moves fillingConcrete, completing
 * level 5 when done. The public coroutines SwitchToPump, SwitchToForkLifter and SwitchToCrane must
 * be started with StartCoroutine; each waits first, then repositions objects and swaps which
 * controls are active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Mixture : MonoBehaviour
{


    [Header("Mixture Controlls")]
    public float speed = 10.0f;
    bool moveRight = true;
    public GameObject rotatePart;
    public GameObject btnUnlod;
    public GameObject fillingParticles;
    public GameObject controls;
    public GameObject thrower;
    public GameObject fillingConcrete;
    public Transform newPosition;

    [Header("Switch to pump")]
    public GameObject pump;
    public GameObject level7NewPosition;
    public GameObject pumpFillingObject;
    public GameObject camFollwPart;
    public GameObject pumpControls;

    [Header("Switch to ForkLifter")]
    public GameObject forkLifter;
    public GameObject forkLifterContrls;
    public GameObject forLifterPosition;
    public GameObject mixtureControls;
    public GameObject loader;
    public GameObject loaderPosition;
    public GameObject activForForklifter;

    [Header("Switch to Crane")]
    public GameObject crane;
    public GameObject craneFreak;
    public GameObject cranControls;
    public GameObject cranPosition;
    public GameObject placer;
    public GameObject activeObjects;

    // Use this for initialization
    void Start()
    {
        // Level 4 shows the thrower and level 9 starts with the filling particles already on.
        if (Preferences.Instance.Level == 4)
        {
            thrower.SetActive(true);
        }

        if (Preferences.Instance.Level == 9)
        {
            fillingParticles.SetActive(true);
        }

    }

    private void Update()
    {
        // Rotates 50 degrees per second about local x, independent of frame rate through
        // Time.deltaTime.
        rotatePart.transform.Rotate(Vector3.right * 50 * Time.deltaTime);
    }

    public void UnloadMixture()
    {
        // Hiding the button first stops a second press from starting the tweens again.
        btnUnlod.SetActive(false);
        rotatePart.transform.DOLocalRotate(new Vector3(0, 270, 40), 2f).OnComplete(() => {
            fillingParticles.SetActive(true);
            // The 20 s move starts only after the 2 s tilt, so level 5 completes about 22 s after
            // the press.
            fillingConcrete.transform.DOLocalMoveY(-2.22f, 20f).OnComplete(() => {
                if (Preferences.Instance.Level == 5)
                {
                    FindObjectOfType<GameManager>().LevelComplete();
                }
            });
        });
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Destination")
        {


            Destroy(other.gameObject);
            gameObject.GetComponent<Rigidbody>().drag = 200;

            if (Preferences.Instance.Level == 5)
            {
                FindObjectOfType<GameManager>().BlinkingScreen();
                // Invoke by name runs ParkMixture once after 1.5 s; levels other than 5 and 7 only
                // stop the vehicle.
                Invoke("ParkMixture", 1.5f);
            }

            else if (Preferences.Instance.Level == 7)
            {
                FindObjectOfType<GameManager>().BlinkingScreen();
                StartCoroutine(SwitchToPump());
            }

        }
    }

    void ParkMixture()
    {
        controls.SetActive(true);
        BlinkingButton();
        gameObject.transform.position = newPosition.transform.position;
        gameObject.transform.rotation = newPosition.transform.rotation;
        FindObjectOfType<MissionAI>().txtStory.text = "Press button to fill area";
        FindObjectOfType<MissionAI>().ShowBriefening();
    }

    void BlinkingButton()
    {
        // Each half of the pulse takes 0.5 s, so the button shrinks to 0.9 and returns to 1 once
        // per second; the next cycle starts from a completion callback, so the call stack does not
        // grow.
        btnUnlod.transform.DOScale(0.9f, 0.5f).OnComplete(() => {
            btnUnlod.transform.DOScale(1f, 0.5f).OnComplete(() => {
                BlinkingButton();
            });
        });
    }


    public IEnumerator SwitchToPump()
    {
        yield return new WaitForSeconds(1.5f);

        gameObject.transform.position = level7NewPosition.transform.position;
        gameObject.transform.rotation = level7NewPosition.transform.rotation;
        // The camera follows pumpFillingObject during the 5 s filling shot, then switches to
        // camFollwPart once pump controls appear.
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = pumpFillingObject.transform;
        fillingParticles.SetActive(true);
        yield return new WaitForSeconds(5f);
        FindObjectOfType<GameManager>().BlinkingScreen();
        yield return new WaitForSeconds(1.5f);

        pumpControls.SetActive(true);
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = camFollwPart.transform;
        FindObjectOfType<MissionAI>().txtStory.text = "Press button to operate filling machinary";
        FindObjectOfType<MissionAI>().ShowBriefening();




    }


    public IEnumerator SwitchToForkLifter()
    {
        yield return new WaitForSeconds(2.5f);

        forkLifter.GetComponent<RCC_CarControllerV3>().canControl = true;

        gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;

        forkLifterContrls.SetActive(true);
        mixtureControls.SetActive(false);
        activForForklifter.SetActive(true);
        loader.transform.position = loaderPosition.transform.position;
        loader.transform.rotation = loaderPosition.transform.rotation;

        forkLifter.transform.position = forLifterPosition.transform.position;
        forkLifter.transform.rotation = forLifterPosition.transform.rotation;

        forkLifter.transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        // Targets the Standard Assets FreeLookCam, not the ootii CameraController used by the
        // other hand-offs.
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(forkLifter.transform);


    }

    public IEnumerator SwitchToCrane()
    {
        yield return new WaitForSeconds(2.5f);

        crane.transform.position = cranPosition.transform.position;
        crane.transform.rotation = cranPosition.transform.rotation;
        mixtureControls.SetActive(false);
        craneFreak.SetActive(true);
        cranControls.SetActive(true);
        placer.SetActive(true);
        activeObjects.SetActive(true);
        // This object is deactivated last, as doing so ends the coroutine.
        gameObject.SetActive(false);
    }

}
