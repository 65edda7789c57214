/*
 * Attaches PickAble objects to a crane hook and sets them onto highlighted Position markers. When
 * it touches a PickAble while empty, it pauses the crane or cranes for its level for 0.7 seconds,
 * re-parents the object under the hook and tweens it to pickObjectPos. When it touches a
 * "Position" marker while carrying, it releases the object, destroys the marker and tweens the
 * object onto the marker's first child. The tween's completion re-enables the object's collider,
 * counts the placement, advances the highlighted marker on level 2, and on level 3 starts the
 * concrete-filling step after four placements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Hook : MonoBehaviour {

    public bool isPick;
    public GameObject placingObject;
    public GameObject pickObjectPos;
    public CranController towerCrane;
    public MobileTowerCrane mobileCrane;
    public GameObject[] positions;
    /// <summary>
    /// parts and positions share the posCount index, so parts needs an entry for every index of
    /// positions that gets highlighted.
    /// </summary>
    public GameObject[] parts;  //parts that becomes true after the object is placed at right position
    /// <summary>
    /// count tallies finished placements, and posCount is the index of the marker currently
    /// highlighted.
    /// </summary>
    int count,posCount;

    public GameObject pump, pumpControls,roof;
    public GameObject secondPlacingObjects;
    void Start()
    {

        // Since posCount starts at 0, only the first position and its part collider are enabled.
        for (int i = 0; i <= positions.Length - 1; i++)
        {      // to highlight only one after the other
            if (i == posCount)
            {
                positions[i].gameObject.SetActive(true);
                parts[i].GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PickAble" && isPick==false)
        { 
            // Level 2 pauses both cranes, level 3 only the tower crane, and level 1 only the
            // mobile crane.
            if(Preferences.Instance.Level == 2 || Preferences.Instance.Level == 3)
            {
                towerCrane.stop = true;     // So that we can focus on hook
                StartCoroutine(WaitToStartTowerCrane());
            }
            if (Preferences.Instance.Level == 1 || Preferences.Instance.Level == 2)
            {
                mobileCrane.stop = true;     // So that we can focus on hook
                StartCoroutine(WaitToStartMobileCrane());
                // A drag of 100 holds the mobile crane nearly still until WaitToStartMobileCrane
                // resets it to 0.
                mobileCrane.gameObject.GetComponent<Rigidbody>().drag = 100;
            }
            placingObject = other.gameObject;
            // Untagging the object stops it from matching the PickAble check again once it has
            // been placed.
            placingObject.tag = "Untagged";
            placingObject.gameObject.transform.parent = this.gameObject.transform;
            placingObject.gameObject.GetComponent<BoxCollider>().enabled = false;
            isPick = true;
            placingObject.gameObject.transform.DOMove(pickObjectPos.transform.position, 0.5f).OnComplete(() =>
            {
                
            });
        }
        if (other.gameObject.name == "Position" && isPick) 
        {
            placingObject.transform.parent = null;
            // The target position and rotation are read here, when the tweens are created, before
            // the marker and its child are destroyed.
            Transform empty = other.transform.GetChild(0).transform;
            Destroy(other.gameObject);
            // placed is captured because placingObject is set to null below, before the tween
            // completes.
            GameObject placed = placingObject;
            placingObject.transform.DOMove(empty.transform.position, 1f);
            placingObject.transform.DORotate(empty.transform.rotation.eulerAngles, 1f).OnComplete(() =>
            {
                placed.gameObject.GetComponent<BoxCollider>().enabled = true;
                count++;
                if (Preferences.Instance.Level == 2)
                {
                    posCount++;
                    // After posCount advances, the next marker lights up. Once posCount passes the
                    // last index, nothing more is highlighted.
                    for (int i = 0; i <= positions.Length - 1; i++)
                    {      // to highlight only one after the other
                        if (i == posCount)
                        {
                            positions[i].gameObject.SetActive(true);
                            parts[i].GetComponent<BoxCollider>().enabled = true;
                        }
                    }
                }
                if (count == 4 && Preferences.Instance.Level == 3)
                {
                    //1 for foundation block // 2 is for bottom column // 3 is for top column // 4 is for beam
                    FindObjectOfType<GameManager>().BlinkingScreen();
                    Invoke("DoFillingNow", 1.5f);
                    // The hook's own collider is switched off, so it triggers nothing further
                    // after the fourth placement.
                    GetComponent<BoxCollider>().enabled = false;
                }
            });
            
            // Progress and the reset of the hook happen at once rather than after the one-second
            // tween, so the hook can pick again while the placed object is still moving.
            FindObjectOfType<ProgressBar>().Progress(100);
            placingObject = null;
            isPick = false;
        }
    }
    void DoFillingNow() {
        FindObjectOfType<MissionAI>().txtStory.text = "Fill roof with concrete";
        FindObjectOfType<MissionAI>().ShowBriefening();
        // The tower crane's controls are hidden and the camera anchors on the pump, handing input
        // over to the pump controls.
        FindObjectOfType<CranController>().controls.SetActive(false);
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = pump.transform;
        pumpControls.SetActive(true);
        roof.SetActive(true);
    }
    IEnumerator WaitToStartTowerCrane() {
        yield return new WaitForSeconds(0.7f);
        towerCrane.stop = false;
    }
    IEnumerator WaitToStartMobileCrane()
    {
        yield return new WaitForSeconds(0.7f);
        mobileCrane.stop = false;
        // The drag returns to 0 so the mobile crane moves freely again.
        mobileCrane.gameObject.GetComponent<Rigidbody>().drag = 0;
    }

    public void SecondTaskAbjects() {
        FindObjectOfType<MissionAI>().txtStory.text = "Place modules now";
        FindObjectOfType<MissionAI>().ShowBriefening();
        secondPlacingObjects.SetActive(true);
    }
}
