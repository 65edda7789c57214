/*
 * Drives a loader vehicle through level-specific mission steps using DOTween animations and
 * coroutines. Reaching a "Destination" trigger stops and locks the vehicle, and on level 1 also
 * fills the progress bar, blinks the screen and hands control to the mobile crane. UnloadLoader
 * tips the trailer and opens its door, waits, restores both, and on level 1 then hands control to
 * the excavator. Each hand-off coroutine waits first, then moves the camera anchor, enables the
 * next machine's controls and sets the MissionAI briefing text before showing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Loader : MonoBehaviour {


    [Header("Controlls")]
    public GameObject trailer;
    public GameObject trailerDoor;
    public GameObject SilencerParticles;

    [Header("For other Tasks")]
    public GameObject thrower;
    public GameObject level1Pillars;
    bool moveSandTexture;
    int randomNumber, objectCount;
    public GameObject level4GroundSand;

    [Header("Switch to Mobile Crane")]

    public GameObject mobileCrane;
    public GameObject activatedObjects;
    public GameObject mobileCraneControls;
      

    [Header("Switch to Tower Crane")]
    public GameObject towerCraneControls;


    [Header("Switch to Forklifter")]
    public GameObject forkLifter;
    public GameObject newPosition;

    [Header("Switch to Excvator")]
    public GameObject excvator;
    public GameObject excvatorControls;


    // Use this for initialization
    void Start () {
       // Pillars are only shown on level 1; WaitToMobileCrane hides them again at the hand-off.
       if(Preferences.Instance.Level == 1)
        {
            level1Pillars.SetActive(true);
        }
	}

    private void Update()
    {
        if (moveSandTexture)
        {
            float offset = Time.time * -10;
        }
    }

    public void UnloadLoader()
    {
      

        trailerDoor.transform.DOLocalRotate(new Vector3(0, -90.00001f, 113f), 3f);
        // The trailer tween runs on unscaled time through SetUpdate(true), and only its completion
        // starts WaitToEmpty, so the 1.5 s pause follows the full 3 s tilt.
        trailer.transform.DOLocalRotate(new Vector3(-48.523f, 0, 0), 3f).SetUpdate(true).OnComplete(() => {
            StartCoroutine(WaitToEmpty());
        });
    }


    IEnumerator WaitToEmpty()
    {
        yield return new WaitForSeconds(1.5f);
        trailerDoor.transform.DOLocalRotate(new Vector3(0, -90.00001f, 0), 3f);
        // The level check runs once the trailer is back level, 1.5 s plus 3 s after the tilt
        // finished.
        trailer.transform.DOLocalRotate(new Vector3(0, 0, 0), 3f).OnComplete(() => {
            if(Preferences.Instance.Level == 1)
            {
                FindObjectOfType<GameManager>().BlinkingScreen();
                StartCoroutine(SwitchToExcvator());
            }
        });
    }


    IEnumerator WaitTocomplete()
    {
        
        // Uses scaled time, so a time scale of 0 also pauses this 90 s countdown.
        yield return new WaitForSeconds(90f);
        FindObjectOfType<GameManager>().LevelComplete();
    }

    

   

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Destination")
        {
            Destroy(other.gameObject);
            // A drag of 200 brings the Rigidbody almost to rest at once, and canControl false
            // stops player input.
            gameObject.GetComponent<Rigidbody>().drag = 200;
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;

            if(Preferences.Instance.Level == 1)
            {
                FindObjectOfType<ProgressBar>().Progress(100);
                FindObjectOfType<GameManager>().BlinkingScreen();
                StartCoroutine(WaitToMobileCrane());
            }
        }
    }

    IEnumerator WaitToMobileCrane()
    {
        yield return new WaitForSeconds(1.5f);
        mobileCrane.GetComponent<RCC_CarControllerV3>().canControl = true;
        FindObjectOfType<MissionAI>().txtStory.text = "Pick pillars one by one and place on the highlighted positions";
        FindObjectOfType<MissionAI>().ShowBriefening();
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = mobileCrane.transform;
        activatedObjects.SetActive(true);
        level1Pillars.SetActive(false);
        mobileCraneControls.SetActive(true);
    }


    IEnumerator SwitchToMobileTowerCrane()
    {
        yield return new WaitForSeconds(1.5f);
        towerCraneControls.SetActive(true);
        FindObjectOfType<MissionAI>().txtStory.text = "Pick gate part one by one and place on their position";
        FindObjectOfType<MissionAI>().ShowBriefening();
        // Deactivating this object stops every coroutine it runs, so this must stay the last step.
        gameObject.SetActive(false);
    }

    IEnumerator SwitchToForklifter()
    {
        print("Switch now");
        yield return new WaitForSeconds(2.5f);
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = forkLifter.transform;
        forkLifter.GetComponent<RCC_CarControllerV3>().canControl = true;
        forkLifter.transform.GetChild(0).gameObject.SetActive(true);
        FindObjectOfType<MissionAI>().txtStory.text = "Unload the loader and place the salt on highlighted area in Factory";
        FindObjectOfType<MissionAI>().ShowBriefening();
        gameObject.SetActive(false);
    }

    IEnumerator SwitchToExcvator()
    {
        yield return new WaitForSeconds(2.5f);
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = excvator.transform;
        excvatorControls.SetActive(true);

        // Control passes from this vehicle to the excavator in the same frame.
        gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        excvator.GetComponent<RCC_CarControllerV3>().canControl = true;
      

        FindObjectOfType<MissionAI>().txtStory.text = "Load gravel into Mixture";
        FindObjectOfType<MissionAI>().ShowBriefening();
        // Deactivated last for the same reason as in SwitchToMobileTowerCrane.
        gameObject.SetActive(false);
    }
}
