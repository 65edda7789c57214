/*
 * Runs a front loader's demolition stage and then hands control to an excavator or a forklift. On
 * levels 5 and 8, Start counts the active PickAble objects into totalObject, and on level 8 it
 * first moves the loader to level8Position. DestroyWalls, DestroyWood and BreakStones each spawn
 * an effect, destroy the given object and decrement totalObject. Certain counts then update the
 * MissionAI text and start delayed coroutines that reveal the wood parts or switch to the
 * excavator. SwitchToForkLifter recounts the objects and, after a delay, moves control, camera and
 * UI to the forklift. The load buttons tween the front and hand parts over two seconds with
 * DOTween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FrontLoader : MonoBehaviour
{

    [Header("Controls")]
    public GameObject front;
    public GameObject hand;

    public GameObject btnLoad;
    public GameObject btnUnload;
    public GameObject btnNormal;

    public float frontAngleMax;
    public float frontAngleMin;

    public float handAngleMax;
    public float handAngleMin;

    public GameObject driveControls;
    public GameObject bricksPrefab;
    public GameObject breakStonePrefab;
    public GameObject woodPrefab;
    public GameObject woodParts;
    public GameObject silencerParticles;
    public GameObject[] objects;
    public Transform level8Position;
    /// <summary>
    /// totalObject is a running count that can fall below zero, because later stages count past the
    /// walls.
    /// </summary>
    public int totalObject;

    [Header("Switch to Loader")]
    public GameObject excvator;
    public GameObject excvatorControls;
    public GameObject excvatorCharacter;
    public GameObject stones;

    [Header("Switch to ForkLifter")]
    public GameObject forkLifter;
    public GameObject forkLifterControls;
    public GameObject frontLoaderControls;
    public GameObject deactiveObjects;
    public GameObject forkLifterPosition;

    private void Start()
    {
        // On other levels, objects and totalObject keep their inspector values.
        if(Preferences.Instance.Level == 5 || Preferences.Instance.Level == 8)
        {
            if (Preferences.Instance.Level == 8)   // To take it to construction area since it will already starts from level 8
            {
                gameObject.transform.position = level8Position.transform.position;
                gameObject.transform.rotation = level8Position.transform.rotation;
            }
            // FindGameObjectsWithTag returns only active objects, so anything enabled later is not
            // in this count.
            objects = GameObject.FindGameObjectsWithTag("PickAble");
            totalObject = objects.Length;
        }
        
    }
    public void DestroyWalls(GameObject other)
    {
        Instantiate(bricksPrefab, other.transform.position, Quaternion.identity);
        Destroy(other.gameObject);
        totalObject--;
        // This fires only when the count hits 4 exactly on level 5. For example, 9 counted objects
        // reach 4 after five walls.
        if (Preferences.Instance.Level == 5 && totalObject == 4)     //4 is for toilet block 5 is for toilet block + 1 step before construction area
        {
            FindObjectOfType<GameManager>().BlinkingScreen();
            FindObjectOfType<MissionAI>().txtStory.text = "Break wood in order to clear the place";
            StartCoroutine(ShowInstructions());
        }
    }
    IEnumerator ShowInstructions() {
       yield return new WaitForSeconds(2.5f);
        // woodParts is revealed 2.5 seconds after the briefing text changes.
        woodParts.SetActive(true);
    }
    public void DestroyWood(GameObject other)
    {
        GameObject wood = Instantiate(woodPrefab, other.transform.position, Quaternion.identity);
        Destroy(wood, 2);
        Destroy(other.gameObject);
        totalObject--;
        // No level is checked here. Starting from 4 after the walls, six more decrements reach -2
        // and switch to the excavator.
        if (totalObject == -2)     //-2 is for Cylindres + wood an walls
        {
            FindObjectOfType<GameManager>().BlinkingScreen();
            FindObjectOfType<MissionAI>().txtStory.text = "Load Loader with stones";
            StartCoroutine(SwitchToExcvator());
            
        }
    }
    public void BreakStones(GameObject other)
    {
        Destroy(other.gameObject);
        // Stones decrement the count but trigger no stage change here.
        totalObject--;
        Instantiate(breakStonePrefab, other.transform.position, Quaternion.identity);
    }
    IEnumerator SwitchToExcvator() {
        yield return new WaitForSeconds(2.0f);
        driveControls.SetActive(true);
        frontLoaderControls.SetActive(false);
        // The camera follows the excavator, this loader loses control, and the excavator gains it.
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(excvator.transform);
        gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        excvator.GetComponent<RCC_CarControllerV3>().canControl = true;
        excvatorControls.SetActive(true);
        excvatorCharacter.SetActive(true);
        stones.SetActive(true);
        // objects is refreshed so it includes the stones just activated, while totalObject is left
        // unchanged.
        objects = GameObject.FindGameObjectsWithTag("PickAble");
    }

    public void SwitchToForkLifter() {
        // The recount at call time becomes the PalletJack's target object count.
        totalObject = GameObject.FindGameObjectsWithTag("PickAble").Length;
        forkLifter.GetComponent<PalletJack>().totalObjects = totalObject;
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToSwitchToForLifter());
    }
    IEnumerator WaitToSwitchToForLifter() {
        yield return new WaitForSeconds(2.5f);
        driveControls.SetActive(true);
        FindObjectOfType<MissionAI>().txtStory.text = "Remove Slables from construction area place slabes out side in the area given";
        forkLifter.GetComponent<RCC_CarControllerV3>().canControl = true;
        // The forklift's first child is activated here, and this loader's first child is
        // deactivated below.
        forkLifter.transform.GetChild(0).gameObject.SetActive(true);
        if(Preferences.Instance.Level == 8)    //To take it to construction area since it starts from level 8
        {
            // On level 8 the forklift is first moved into the construction area.
            forkLifter.transform.position = forkLifterPosition.transform.position;
            forkLifter.transform.rotation = forkLifterPosition.transform.rotation;
        }

        //Deactive current loader
        transform.GetChild(0).gameObject.SetActive(false);
        // Control passes entirely to the forklift once this loader stops accepting input.
        gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;

        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(forkLifter.transform);
        forkLifterControls.SetActive(true);
        frontLoaderControls.SetActive(false);
        deactiveObjects.SetActive(true);
    }
    public void LoadFront()
    {
        // The buttons swap at once, while the tween runs on for two seconds. Load, then Unload,
        // then Normal cycle through the three buttons.
        btnUnload.SetActive(true);
        btnLoad.SetActive(false);
        // The front tilts about its local X axis to frontAngleMin.
        front.transform.DOLocalRotate(new Vector3(frontAngleMin, 0, 0), 2.0f).OnComplete(() =>
        {
            
        });
    }
    public void UnloadFront()
    {
        btnUnload.SetActive(false);
        btnNormal.SetActive(true);
        // The hand turns about its local Z axis to handAngleMax.
        hand.transform.DOLocalRotate(new Vector3(0, 0, handAngleMax), 2.0f).OnComplete(() =>
        {
           
        });
    }
    public void Normal()
    {
        btnNormal.SetActive(false);
        btnLoad.SetActive(true);
        // The hand and the front return to zero together over the same two seconds.
        hand.transform.DOLocalRotate(new Vector3(0, 0,0), 2.0f);
        front.transform.DOLocalRotate(new Vector3(0, 0, 0), 2.0f).OnComplete(() =>
        {

        });
    }
    private void FixedUpdate()
    {
        // Any non-zero gas input, including a negative one, shows the silencer particles.
        if (gameObject.GetComponent<RCC_CarControllerV3>().gasInput == 0.0f)
        {
            silencerParticles.SetActive(false);
        }
        else
        {
            silencerParticles.SetActive(true);
        }
    }
}
