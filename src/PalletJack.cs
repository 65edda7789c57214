/*
 * Drives a pallet jack that picks up, lifts, unloads and hands over loads. Touching a "PickAble"
 * object tweens it onto objectPos, parents it to the lifter and starts raising it, and FixedUpdate
 * moves the lifter between its height limits. Inside the "Final" trigger the unload button
 * appears, and lowering the lifter to its minimum releases the load. Touching the "Loader" instead
 * moves the load onto the loader, and outside levels 3 and 9 control passes to the loader two
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using com.ootii.Cameras;
using UnityEngine.AI;

public class PalletJack : MonoBehaviour {

    [Header("Switch to Loader")]
    public GameObject forkLifterControl;
    public GameObject freeRegCam;
    public GameObject playerCam;
    public GameObject arrows;


    public GameObject lifter;
    /// <summary>
    /// Set as soon as a pickup tween starts and cleared on release or handover; while set, further
    /// "PickAble" contacts are ignored.
    /// </summary>
    public bool picked;
    /// <summary>
    /// Becomes true when a load is released at the bottom and false again when the next pickup
    /// tween finishes; it also gates the unload button.
    /// </summary>
    public bool placed;
    public float moveSpeed = 1f;
    /// <summary>
    /// Lifter limits in local y; with the defaults the full travel is 1.23 units.
    /// </summary>
    public float lifterHeightMin = -0.73f;
    public float lifterHeightMax = 0.5f;
    public float heighForRigid = 1.4f;
    public GameObject loader;
    public GameObject loaderPlacePos;
    public GameObject level7Position;
    public GameObject driveControls;
    public GameObject btnUnload;
    public int totalObjects;

    public bool moveUp;
    public bool moveDown;
    public GameObject myObject;
    public Transform objectPos;

    private void Start()
    {
        // Counted once at Start, so later untagging does not lower this number.
        totalObjects = GameObject.FindGameObjectsWithTag("PickAble").Length;
        // Level 7 parks the jack at level7Position, switches its driving off and marks it static.
        if (Preferences.Instance.Level == 7)
        {
            gameObject.transform.position = level7Position.transform.position;
            gameObject.transform.rotation = level7Position.transform.rotation;
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            gameObject.isStatic = true;
        }
    }


    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step, so moveSpeed 1 at a 0.02 s step moves
    /// 0.02 units per step and covers the full travel in about 62 steps.
    /// </summary>
    private void FixedUpdate()
    {
        if (moveUp)
        {
            // The limit is checked before moving, so the lifter can pass it by up to one step.
            if (lifter.transform.localPosition.y >= lifterHeightMax)
                return;

            lifter.transform.Translate(Vector3.up * Time.deltaTime * moveSpeed);
        }
        if (moveDown)
        {
            // Release happens only at the bottom limit and only if a load is held and not yet
            // placed.
            if (lifter.transform.localPosition.y <= lifterHeightMin)
            {
                if (myObject && !placed)
                {
                    // Unparenting leaves the load where it lies, and untagging keeps it out of the
                    // "PickAble" pickup check.
                    myObject.transform.parent = null;
                    myObject.tag = "Untagged";
                    myObject = null;
                    placed = true;
                    btnUnload.SetActive(false);

                    if (picked)
                        picked = false;                    
                }
                // moveDown stays true, so this branch runs again on every later step and just
                // returns.
                return;
            }
            lifter.transform.Translate(Vector3.down * Time.deltaTime * moveSpeed);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Runs every physics step while inside the trigger, so the button reappears as long as
        // placed is false.
        if (other.gameObject.name == "Final" && !placed)        
            btnUnload.SetActive(true);
    }

    /// <summary>
    /// Only sets the flags; FixedUpdate lowers the lifter and does the release.
    /// </summary>
    public void Unload()
    {
        moveDown = true;
        moveUp = false;
    }

    public void OnCollisionEnter(Collision other)
    {
        print("Tag " + other.gameObject.tag + "Name: " + other.gameObject.name);
        if (other.gameObject.tag == "PickAble" && !picked)
        {
            // Driving stays off for the one-second tween and is restored in OnComplete.
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            myObject = other.gameObject;
            // The load's collider is turned off so it no longer collides with the jack while
            // riding on it.
            myObject.GetComponent<BoxCollider>().enabled = false;
            myObject.transform.DORotate(new Vector3(objectPos.transform.eulerAngles.x, objectPos.transform.eulerAngles.y, objectPos.transform.eulerAngles.z), 1, RotateMode.Fast);
            myObject.transform.DOMove(objectPos.transform.position, 1f).OnComplete(() =>
            {
                gameObject.GetComponent<RCC_CarControllerV3>().canControl = true;
                // Parenting to the lifter after the tween makes the load rise and fall with it.
                myObject.transform.parent = lifter.transform;

                if (myObject.transform.Find("Arrow"))
                    myObject.transform.Find("Arrow").gameObject.SetActive(false);

                moveUp = true;
                moveDown = false;
                placed = false;
            });

            // Set before the tween ends, so another contact during that second cannot start a
            // second pickup.
            picked = true;
        }
        else if (other.gameObject.tag == "Loader" && other.gameObject.name == "Loader")
        {            
            // The reference is cleared straight after the tweens start, so a second touch with the
            // loader does nothing, and the jack can pick the next load.
            if (myObject)
            {
                myObject.transform.parent = other.transform;
                myObject.GetComponent<BoxCollider>().enabled = false;
                // Rotation takes 2 s but the move takes 1 s, so OnComplete fires while the load is
                // still turning.
                myObject.transform.DORotate(new Vector3(loaderPlacePos.transform.eulerAngles.x, loaderPlacePos.transform.eulerAngles.y, loaderPlacePos.transform.eulerAngles.z), 2f, RotateMode.Fast);
                myObject.transform.DOMove(loaderPlacePos.transform.position, 1f).OnComplete(() =>
                {
                    // Levels 9 and 3 end here without the blink or the switch to the loader.
                    if (Preferences.Instance.Level == 9 || Preferences.Instance.Level == 3)
                        return;
                    else
                    {
                        FindObjectOfType<GameManager>().BlinkingScreen();
                        StartCoroutine(SwitchToLoader());
                    }       
                });
                myObject = null;
                picked = false;
            }
        }
        else if (other.gameObject.name == "Truck" && myObject)        
            myObject = null;        
    }

    /// <summary>
    /// The 2 s wait lets the blink play first. It then hides the jack's first child, shows the
    /// drive controls and the player camera aimed at the loader, and moves control from the jack to
    /// the loader.
    /// </summary>
    IEnumerator SwitchToLoader()
    {
        yield return new WaitForSeconds(2f);
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        driveControls.SetActive(true);
        forkLifterControl.SetActive(false);
        freeRegCam.SetActive(false);
        playerCam.SetActive(true);
        playerCam.GetComponent<RCC_Camera>().playerCar = loader.transform;
        arrows.SetActive(true);
        loader.GetComponent<RCC_CarControllerV3>().canControl = true;
        loader.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        FindObjectOfType<MissionAI>().txtStory.text = "Drive to the construction site";
    }
}
