/*
 * Drives an excavator's four boom joints and its bucket load. FixedUpdate turns body, lBow, arm
 * and hand by fixed steps according to integer state fields, and keeps each joint within a signed
 * min/max angle. The hand's tilt switches pickNow and dropNow. The trigger and collision callbacks
 * then load sand or attach an object while pickNow is set and nothing is picked, and DropObject
 * empties the bucket only when dropNow, throwNow and picked are all true. Track textures scroll
 * while the RCC car controller reports a speed of at least 1, and the level from Preferences
 * decides whether controls are shown and how sand is loaded.
 */
using UnityEngine;
using System.Collections;

public class ExcavatorControl : MonoBehaviour {
    [Header("Controlls")]
    public Transform body, lBow,arm, hand;
    public float minBody, maxBody, minLBow, maxLBow, minArm, maxArm, minHand, maxHand;    
    /// <summary>
    /// FixedUpdate reads each state: 1 turns its joint toward the max limit, -1 toward the min
    /// limit, and any other value leaves the joint still.
    /// </summary>
    public int StateBody=0, StateLBow=0, StateArm=0, StateHand=0;

    /// <summary>
    /// chainRigh and chainLeft are the track renderers whose texture offset Update scrolls.
    /// </summary>
    public Renderer chainRigh, chainLeft;
    public float moveSpeed;
    public GameObject operatingControls,sandInhand,pickObjectsParent,sandParticles;
    public bool pickNow,dropNow;   //to check whether bucket is going to pick or to drop
    /// <summary>
    /// picked is cleared only in DropObject, so the bucket holds one load at a time.
    /// </summary>
    public bool picked;
    public bool throwNow;
    /// <summary>
    /// angle is scratch space shared by every switch in FixedUpdate and holds the current joint's
    /// signed local angle in degrees.
    /// </summary>
    private float angle;
    /// <summary>
    /// pickObject holds the object that OnCollisionEnter re-parents under pickObjectsParent.
    /// </summary>
    private GameObject pickObject;

    private void Start()
    {
        // Level 4 hides the operating controls, and every other level shows them.
        if (Preferences.Instance.Level == 4)
        {
            operatingControls.SetActive(false);
        }
        else
        {
            operatingControls.SetActive(true);
        }
    }
    private void Update()
    {
        
        // Below a speed of 1 the tracks keep their last offset.
        if (GetComponent<RCC_CarControllerV3>().speed >= 1)
        {
            // The offset grows with Time.time rather than with distance travelled, so the scroll
            // rate is fixed by moveSpeed. For example, moveSpeed 0.5 at Time.time 10 gives an
            // offset of 5.
            float offset = Time.time * moveSpeed;
            chainRigh.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
            chainLeft.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // throwNow stays true while the bucket is inside the Thrower trigger, and OnTriggerExit
        // clears it.
        if (other.gameObject.name == ("Thrower"))
        {
            throwNow = true;
        }
        if (pickNow)   //  From operation buttons
        {
            if (other.gameObject.tag == "PickAble")
            {
                if (picked != true)
                {// to avoid picking other objects too
                    // Level 2 shows the sand and also destroys the touched object, while level 4
                    // shows the sand and leaves the object in place. Other levels load nothing,
                    // yet picked is still set below.
                    if (Preferences.Instance.Level == 2)
                    {
                        PickSand(other.gameObject);
                        Destroy(other.gameObject);
                    }
                    else if (Preferences.Instance.Level == 4)
                    {
                        PickSand(other.gameObject);
                    }
                    
                }
                // Set only for a PickAble. Later contacts load nothing until DropObject clears it.
                picked = true;
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Any collider named "Destroy" that enters this trigger is removed.
        if (other.gameObject.name == ("Destroy"))
        {
            Destroy(other.gameObject);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == ("Thrower"))
        {
            throwNow = false;
        }
    }
    private void OnCollisionEnter(Collision other)
    {
        if (pickNow)  // from button function
        {
            if (other.gameObject.tag == "PickAble")
            {
                if (picked != true)
                {// to avoid picking other objects too
                    // Removing the Rigidbody and disabling the BoxCollider take the object out of
                    // physics, so it rides along as a child of pickObjectsParent.
                    Destroy(other.gameObject.GetComponent<Rigidbody>());
                    pickObject = other.gameObject;
                    pickObject.gameObject.GetComponent<BoxCollider>().enabled = false;
                    pickObject.gameObject.transform.parent = pickObjectsParent.transform;
                    // The object is re-parented first and then snapped onto the parent's world
                    // position.
                    pickObject.gameObject.transform.position = pickObjectsParent.transform.position;
                }
                picked = true;
            }
        }
    }

    private void PickSand(GameObject other) {
       // The particle effect spawns where the touched object stands and is destroyed after three
       // seconds.
       GameObject particles= Instantiate(sandParticles, other.transform.position, Quaternion.identity);
        Destroy(particles, 3f);
        sandInhand.SetActive(true);
    }
    private void DropObject() {
        // Each flag comes from a different source: dropNow from the hand tilting past 60 degrees,
        // throwNow from the Thrower trigger, and picked from a pickup.
        if (dropNow && throwNow && picked)
        {
            picked = false;
            // On levels other than 2 and 4, a drop only clears picked, with no particles or
            // progress.
            if (Preferences.Instance.Level == 2 || Preferences.Instance.Level == 4)
            {
                GameObject particles = Instantiate(sandParticles, sandInhand.transform.position, Quaternion.identity);
                Destroy(particles, 3f);
                sandInhand.SetActive(false);
                // Because picked is cleared first, ProgressBar.Progress(100) runs once per load
                // even though DropObject is called on every tilted step.
                FindObjectOfType<ProgressBar>().Progress(100);
            }
                
        }       
    }
    IEnumerator WaitToDeactivePart() {
        yield return new WaitForSeconds(2.0f);
        print("Caled");
        sandParticles.SetActive(false);
    }
    void FixedUpdate()
    {
        //For falling to lower areas
        if(gameObject.transform.position.y<= -114.59f)
        {
            // GameOver is called on every physics step while the excavator stays at or below this
            // height.
            FindObjectOfType<GameManager>().GameOver();
        }
        switch (StateBody)
        {
            case (1):
                angle = body.transform.localEulerAngles.y;
                // The 0–360 euler value is mapped to -180..180 so it can be compared with negative
                // limits. For example, 350 becomes -10.
                angle = (angle > 180.0f) ? angle - 360.0f : angle;
                // The limit is checked before stepping, so a joint can pass its limit by up to one
                // step. With maxBody 30, an angle of 29.9 becomes 30.7.
                if (angle < maxBody)
                {
                    body.localEulerAngles += new Vector3(0, 0.8f, 0);
                }
                break;

            case (-1):
                angle = body.transform.localEulerAngles.y;
                angle = angle > 180.0f ? angle - 360.0f : angle;
                if (angle > minBody)
                {
                    body.localEulerAngles -= new Vector3(0, 0.8f, 0);
                }
                break;
        }
        switch (StateLBow)
        {
            case (1):
                angle = lBow.transform.localEulerAngles.z;
                angle = angle > 180.0f ? angle - 360.0f : angle;
                if (angle < maxLBow)
                {
                    // lBow moves 0.6 degrees per physics step.
                    lBow.localEulerAngles += new Vector3(0, 0, 0.6f);
                }
                break;

            case (-1):
                angle = lBow.transform.localEulerAngles.z;
                angle = angle > 180.0f ? angle - 360.0f : angle;
                if (angle > minLBow)
                {
                    lBow.localEulerAngles -= new Vector3(0, 0, 0.6f);
                }
                break;
        }
        switch (StateArm)
        {
            case (1):
                angle = arm.transform.localEulerAngles.z;
                angle = angle > 180.0f ? angle - 360.0f : angle;
                if (angle < maxArm)
                {
                    // arm moves 0.4 degrees per physics step.
                    arm.localEulerAngles += new Vector3(0, 0, 0.4f);
                }
                break;

            case (-1):
                angle = arm.transform.localEulerAngles.z;
                angle = angle > 180.0f ? angle - 360.0f : angle;
                if (angle > minArm)
                {
                    arm.localEulerAngles -= new Vector3(0, 0, 0.4f);
                }
                break;
        }
        switch (StateHand)
        {
            case (1):
                angle = hand.transform.localEulerAngles.z;
                angle = angle > 180.0f ? angle - 360.0f : angle;
                if (angle < maxHand)
                {
                    // The hand moves 2 degrees per step, the fastest of the four joints.
                    hand.localEulerAngles += new Vector3(0, 0, 2.0f);
                    // angle is the value read before this step's increment. Past 60 degrees the
                    // bucket enters drop mode and tries DropObject on every step while it keeps
                    // tilting.
                    if (angle > 60)
                    {   //To turn on drop process
                        dropNow = true; pickNow = false;
                        DropObject();
                    }
                }
                
                break;

            case (-1):
                angle = hand.transform.localEulerAngles.z;
                angle = angle > 180.0f ? angle - 360.0f : angle;
                if (angle > minHand)
                {
                    hand.localEulerAngles -= new Vector3(0, 0, 2.0f);
                    // Below 60 degrees, tilting back puts the bucket into pick mode. At exactly 60
                    // degrees neither mode changes.
                    if (angle < 60)
                    {   // to Turn on picking process
                        pickNow = true; dropNow = false;
                    }
                }
                    
                break;

        }
    }
}
