/*
 * Runs a bulldozer's scoop-and-dump cycle and the level-dependent hand-off to another vehicle,
 * with the level read from Preferences.Instance.Level. Start counts the objects tagged PickAble.
 * LoadFront scoops one touched object, and UnloadFront dumps it and decrements the count. The
 * count after each dump decides when a coroutine switches control to the loader or the mixture.
 * The load and isStart flags force scoop and dump to alternate, and car control is taken away
 * while the front tilts up and while the hand dumps.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Buildozer : MonoBehaviour {

    [Header("Controls")]
    public GameObject front;
    public GameObject hand;
    public float handAngleMax;
    public float frontAngleMax = 20;
    public float frontAngleMin = -30;
    public float handAngleMin = -55;
    public GameObject silencerParticles;
    public GameObject unloadParticles;
    public GameObject loadParticles;
    public GameObject handMesh;
    public GameObject driveControls;
    public GameObject level9Position;
    [Header("For Level one")]
    public GameObject container1;
    public GameObject container2;
    [Header("For Level Three")]
    public GameObject upcomingSand;
    public GameObject loaderActiveObj;
    [Header("Switch to Loader")]
    public GameObject loader;
    public GameObject freeRegCame;
    public GameObject playerCam;
    public GameObject buildozerControls;
    public GameObject animatObject;
    public GameObject loaderSand;
    public GameObject arrows3;
    public GameObject level6Arrows;

    /// <summary>
    /// Together with load this tracks the cycle: scooping (isStart only), loaded (both), dumping
    /// (load only) and idle (neither). While scooping or dumping, neither LoadFront nor UnloadFront
    /// does anything.
    /// </summary>
    bool isStart;  
    private float yAxis = 0.5f;
    public int totalObjects;
    bool load;
    [Header("Switch to Mixture")]
    public GameObject mixture;
    public GameObject mixturePositio;
    public GameObject mixtureControls;
    public GameObject buldozerControls;
    public GameObject activForMixturelevel9;
    // Use this for initialization
    void Start ()
    {

        // In level 9 the bulldozer starts at level9Position, without control and marked static.
        if (Preferences.Instance.Level == 9)
        {
            this.gameObject.transform.position = level9Position.transform.position;
            this.gameObject.transform.rotation = level9Position.transform.rotation;
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            animatObject.SetActive(true);
            gameObject.isStatic = true;
        }
        // Counted once here, so objects tagged later are not included; the level checks in
        // UnloadFront compare against this count minus the dumps so far.
        totalObjects = GameObject.FindGameObjectsWithTag("PickAble").Length;
        print("Total Objects: " + totalObjects);

        // Called by name, so renaming AnimateButton silently stops the pulse; it repeats every 3 s
        // and each pulse lasts 1 s.
        InvokeRepeating("AnimateButton", 0, 3);
    }

    private void FixedUpdate()
    {
        // Exact comparison with 0, so any nonzero throttle input shows the exhaust particles.
        if(gameObject.GetComponent<RCC_CarControllerV3>().gasInput == 0)
        {
            silencerParticles.SetActive(false);
        }
        else
        {
            silencerParticles.SetActive(true);  
        }
    }

    /// <summary>
    /// Waits 2 s, then moves the player camera and control to the loader. It swaps which of the two
    /// vehicles has its first child active, and shows the loader-phase sand and arrows in place of
    /// the bulldozer's controls.
    /// </summary>
    IEnumerator SwitchToLoader()
    {
        yield return new WaitForSeconds(2);
        driveControls.SetActive(true);
        freeRegCame.SetActive(false);
        playerCam.SetActive(true);
        buildozerControls.SetActive(false);
        level6Arrows.SetActive(true);
        animatObject.SetActive(false);
        loaderSand.SetActive(true);
        upcomingSand.SetActive(false);
        arrows3.SetActive(true);
        playerCam.GetComponent<RCC_Camera>().playerCar = loader.transform;
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        loader.transform.GetChild(0).gameObject.SetActive(true);
        loader.gameObject.isStatic = false;
        loader.GetComponent<RCC_CarControllerV3>().canControl = true;
        this.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
    }
    /// <summary>
    /// Runs only while empty and not already scooping; isStart stays true from the scoop until the
    /// dump, so a second object touched meanwhile is left in place.
    /// </summary>
    public void LoadFront(GameObject other)
    {
         if(!load && !isStart)
        {
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            handMesh.SetActive(true);
            isStart = true;
            var particles = Instantiate(loadParticles, other.transform.position, Quaternion.identity);
            Destroy(particles, 5);
            // The object remains for 1 s into the front's tilt before it disappears; its particles
            // last 5 s.
            Destroy(other.gameObject, 1);

            // Sequence: the front rises to frontAngleMax (1 s), then the hand moves to
            // handAngleMin (1 s). Control then returns and load is set while the front lowers to
            // frontAngleMin over 2.5 s, so a dump can begin before that lowering ends.
            front.transform.DOLocalRotate(new Vector3(frontAngleMax, 0, 0), 1, RotateMode.Fast).OnComplete(() =>
            {
                hand.transform.DOLocalRotate(new Vector3(handAngleMin, 0, 0), 1, RotateMode.Fast).OnComplete(() =>
                {
                    gameObject.GetComponent<RCC_CarControllerV3>().canControl = true;
                    front.transform.DOLocalRotate(new Vector3(frontAngleMin, 0, 0), 2.5f, RotateMode.Fast);
                    load = true;
                });
            });
        }
    }

    /// <summary>
    /// Only counts a dump while loaded and not already dumping; the counter drops at once, before
    /// the hand animation.
    /// </summary>
    public void UnloadFront()
    {
        if(load && isStart)
        {
            // The count drops before the animation, so the checks below see the count after this
            // dump. With 5 PickAble objects, level 1 reaches 3 on the second dump.
            totalObjects--;
            print("Total Objects: " + totalObjects);
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            isStart = false;
            
            // Control stays off for the 2 s the hand takes to reach handAngleMax; everything else
            // runs in that tween's callback.
            hand.transform.DOLocalRotate(new Vector3(handAngleMax, 0, 0), 2, RotateMode.Fast).OnComplete(()=>
            {

                gameObject.GetComponent<RCC_CarControllerV3>().canControl = true;
                var particles = Instantiate(unloadParticles, hand.transform.position, hand.transform.rotation);
                // Parenting the particles with a local z offset of 0.85 keeps them at the hand
                // while it moves.
                particles.transform.parent = hand.transform;
                particles.transform.localPosition = new Vector3(0, 0, 0.85f);
                Destroy(particles, 5);
                handMesh.SetActive(false);
          
                // Normal resets the arm after 6 seconds unless a new scoop has started by then;
                // load clears right away, so a new scoop can start before the reset.
                StartCoroutine(Normal());
                load = false;
                // Every check uses equality, so each switch fires only on the dump that brings the
                // count to that number. Level 4 raises the sand but never switches, and level 3
                // switches at 1.
                if (Preferences.Instance.Level == 1)
                {
                    if (totalObjects == 3)
                    {
                        print("Total Objects: " + totalObjects);
                        FindObjectOfType<MissionAI>().txtStory.text = "Fill up the area";
                        container1.SetActive(false);
                        container2.SetActive(true);
                    }
                }
                else if(Preferences.Instance.Level==3 || Preferences.Instance.Level == 4)
                {
                    upcomingSand.SetActive(true);
                    // The target is yAxis (0.5) above the sand's height at this moment, so each
                    // dump lifts it one step higher.
                    upcomingSand.gameObject.transform.DOMoveY(upcomingSand.transform.position.y+yAxis, 1.5f);
                    if (totalObjects == 1)
                    {
                        if(Preferences.Instance.Level==3)
                        {
                            FindObjectOfType<GameManager>().BlinkingScreen();
                            StartCoroutine(SwitchToLoader());
                        }
                        
                    }
                    
                }
                else if(Preferences.Instance.Level == 6)
                {
                    upcomingSand.SetActive(true);
                    upcomingSand.gameObject.transform.DOMoveY(upcomingSand.transform.position.y + yAxis, 1.5f);
                    // Level 6 switches to the loader when the count reaches 7; level 9 switches to
                    // the mixture at 16.
                    if (totalObjects == 7)
                    {
                        FindObjectOfType<GameManager>().BlinkingScreen();
                        StartCoroutine(SwitchToLoader());
                    }
                }
                else if(Preferences.Instance.Level==9)
                {
                    upcomingSand.SetActive(true);
                    upcomingSand.gameObject.transform.DOMoveY(upcomingSand.transform.position.y + yAxis, 1.5f);
                    if (totalObjects == 16)
                    {
                        FindObjectOfType<GameManager>().BlinkingScreen();
                        FindObjectOfType<MissionAI>().txtStory.text = "Fill the are with help of Mixture";
                        StartCoroutine(SwitchToMixture());

                    }
                }
            });
        }      
    }

    /// <summary>
    /// Waits 2.5 s, then takes control from the bulldozer and places the mixture at mixturePositio
    /// with control on and its first child shown. It also swaps the control panels and retargets
    /// the FreeLookCam to the mixture.
    /// </summary>
    IEnumerator SwitchToMixture()
    {
        yield return new WaitForSeconds(2.5f);
        this.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        driveControls.SetActive(true);
        mixture.GetComponent<RCC_CarControllerV3>().canControl = true;
        mixture.transform.GetChild(0).gameObject.SetActive(true);
        mixture.transform.position = mixturePositio.transform.position;
        mixture.transform.rotation = mixturePositio.transform.rotation;
        mixtureControls.SetActive(true);
        buldozerControls.SetActive(false);
        activForMixturelevel9.SetActive(true);
        freeRegCame.GetComponent<FreeLookCam>().SetTarget(mixture.transform);
        if (Preferences.Instance.Level == 9)
        {
            upcomingSand.SetActive(false);
        }


    }
    /// <summary>
    /// Pulses the bulldozer's controls down to 0.9 and back to 1; Start repeats it every 3 seconds.
    /// </summary>
    void AnimateButton()
    {
        buildozerControls.transform.DOScale(0.9f, 0.5f).OnComplete(() => {
            buildozerControls.transform.DOScale(1f, 0.5f);
        });
    }

    public IEnumerator Normal()
    {
        yield return new WaitForSeconds(6f);
        // Skipped when a new scoop has begun, so the reset tweens do not compete with the scoop's
        // front and hand tweens.
        if (isStart)
            yield break;
        front.transform.DOLocalRotate(new Vector3(0, 0, 0), 2, RotateMode.Fast);
        hand.transform.DOLocalRotate(new Vector3(0, 0, 0), 2, RotateMode.Fast);
    }
}
