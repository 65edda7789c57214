/*
 * Drives a trailer delivery. Start shows the level 2 sheets or the level 4 fire machines. Reaching
 * a "Destination" trigger destroys that marker, stops the trailer and takes away its control.
 * Level 2 then moves to the mobile crane after 1.5 s, and level 4 moves to the loader after 1.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trailer : MonoBehaviour
{
    public GameObject level2Sheets;
    public GameObject fireMachines;
    public GameObject unloading;
    public GameObject loader;

    [Header("Switch to Mobile Crane")]
    public GameObject activatedObjects;
    public GameObject camTarget;
    public GameObject cranControls;

    private void Start()
    {
        
        if (Preferences.Instance.Level == 2)
            level2Sheets.SetActive(true);
        else  if (Preferences.Instance.Level == 4)
            fireMachines.SetActive(true);
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Destination")
        {
            Destroy(other.gameObject);            
            // Drag of 200 brings the rigidbody to a near halt.
            gameObject.GetComponent<Rigidbody>().drag = 200f;
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;

            if (Preferences.Instance.Level == 2)
            {
                FindObjectOfType<GameManager>().BlinkingScreen();
                FindObjectOfType<ProgressBar>().Progress(100);
                StartCoroutine(WaitToMobileCrane());
                // Drive controls go off at once, while the crane setup waits out the blink.
                FindObjectOfType<MissionAI>().driveControls.SetActive(false);
            }
            else if (Preferences.Instance.Level == 4)
            {
                FindObjectOfType<GameManager>().BlinkingScreen();
                FindObjectOfType<ProgressBar>().Progress(100);
                Destroy(other.gameObject);
                Invoke("SwitchToLoader", 1.5f);

            }
        }
    }

    /// <summary>
    /// Anchors the camera on the loader, gives it control, shows entry 2 of Counter.positions (so
    /// it needs at least 3) and the unloading objects, then destroys the trailer.
    /// </summary>
    void SwitchToLoader()
    {
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = loader.transform;
        loader.GetComponent<RCC_CarControllerV3>().canControl = true;
        FindObjectOfType<Counter>().positions[2].gameObject.SetActive(true);
        unloading.SetActive(true);
        Destroy(gameObject);
    }

    IEnumerator WaitToMobileCrane()
    {
        yield return new WaitForSeconds(1.5f);
        FindObjectOfType<MissionAI>().txtStory.text = "Pick sheets one by one and place on the highlighted positions";
        FindObjectOfType<MissionAI>().ShowBriefening();
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = camTarget.transform;
        activatedObjects.SetActive(true);
        level2Sheets.SetActive(false);
        cranControls.SetActive(true);
        // Last step, because deactivating this object stops coroutines running on it.
        gameObject.SetActive(false);
    }




}
