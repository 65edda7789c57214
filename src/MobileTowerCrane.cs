/*
 * Operates a crane from four public state fields that other code sets to 1, -1 or any other value
 * for idle. Each FixedUpdate, unless stop is set, snaps the hook to followPoint, keeps the rope
 * upright, enables the audio source while any state is active, and steps the body turn, boom tilt,
 * boom extension and rope length within fixed limits. Touching an object named "Destroyer" ends
 * the game.
 */
using UnityEngine;

public class MobileTowerCrane : MonoBehaviour {


    [Header("Basic Mobile Tower Crane Controlls")]
    public Transform body;
    public Transform lBow;
    public float minBody, maxBody, minLBow, maxLBow;
    public int StateBody, StateLBow, StateExtexShrink, DownUpStat;
    public AudioSource audioSource;

    public GameObject operatingControls;

    public GameObject extendPart1, extendPart2, rope, hook;
    public Transform followPoint;

    [Header("Basic Mobile Tower Crane Controlls")]
    private float angle;
    /// <summary>
    /// Current rope Y scale, kept between 0.005611429 and 0.01652665; it starts at the lower limit.
    /// </summary>
    private float yAxis = 0.005611429f;

    /// <summary>
    /// When true, FixedUpdate does nothing, so hook and rope stop following too.
    /// </summary>
    public bool stop;


    // Use this for initialization
    void Start()
    {
        if (Preferences.Instance.Level == 1 || Preferences.Instance.Level == 2)
        {
            operatingControls.SetActive(false);
        }

        else
        {
            operatingControls.SetActive(true);
        }


    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "Destroyer")
        {
           FindObjectOfType<GameManager>().GameOver();
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (!stop)
        {
            hook.transform.position = followPoint.transform.position;
            hook.transform.rotation = followPoint.transform.rotation;

            // Keeps the rope upright by discarding x and z rotation, keeping its turn (y and w).
            rope.transform.rotation = new Quaternion(0, rope.transform.rotation.y, 0, rope.transform.rotation.w);

            // The audio source is enabled only while a state is exactly 1 or -1.
            if(StateBody == 1 || StateBody == -1 || StateLBow == 1 || StateLBow == -1 || StateExtexShrink == 1 || StateExtexShrink == -1 || DownUpStat == 1 || DownUpStat == -1)
            {
                audioSource.enabled = true;
            }

            else
            {
                audioSource.enabled = false;
            }

           
            switch (StateBody)
            {
                case 1:
                    angle = body.transform.localEulerAngles.y;
                    // localEulerAngles gives 0 to 360, so angles above 180 are shifted into -180
                    // to 180 before comparing with the limits; for example 350 becomes -10.
                    angle = (angle > 180) ? angle - 360 : angle;
                    if (angle < maxBody)
                    {
                        // Turns 0.4 degrees per fixed step; the check happens before the step, so
                        // the angle can pass maxBody by up to 0.4 degrees.
                        body.localEulerAngles += new Vector3(0, 0.4f, 0);
                    }
                    break;

                case -1:
                    angle = body.transform.localEulerAngles.y;
                    angle = (angle > 180) ? angle - 360 : angle;
                    if (angle > minBody)
                    {
                        body.localEulerAngles -= new Vector3(0, 0.4f, 0);
                    }
                    break;
              
            }

            switch (StateLBow)
            {
                case 1:
                    angle = lBow.transform.localEulerAngles.z;
                    angle = (angle > 180) ? angle - 360 : angle;
                    if (angle < maxLBow)
                    {
                        lBow.localEulerAngles += new Vector3(0, 0, 0.3f);
                    }
                    break;

                case -1:
                    angle = lBow.transform.localEulerAngles.z;
                    angle = (angle > 180) ? angle - 360 : angle;
                    if (angle > minLBow)
                    {
                        lBow.localEulerAngles -= new Vector3(0, 0, 0.3f);
                    }
                    break;
            
            }

            switch (StateExtexShrink)
            {
                case 1:
                   
                        // Extension is bounded by extendPart1's local x, between -0.08088288 and
                        // 0, and both parts move together by Time.deltaTime units along their
                        // local z each step.
                        if (extendPart1.transform.localPosition.x < 0f)
                        {
                            extendPart1.transform.Translate(Vector3.back * Time.deltaTime);
                            extendPart2.transform.Translate(Vector3.back * Time.deltaTime);
                        }

                      
                    break;

                case -1:
                   
                        if (extendPart1.transform.localPosition.x > -0.08088288f)
                        {
                            extendPart2.transform.Translate(Vector3.forward * Time.deltaTime);
                            extendPart1.transform.Translate(Vector3.forward * Time.deltaTime);
                        }

                     
                    break;

              
            }

            // DownUpStat 1 shrinks the rope's Y scale and -1 lengthens it; at the start value, 1
            // has no effect until -1 has raised yAxis.
            if (DownUpStat == 1)
            {

                if (yAxis <= 0.005611429f)
                {
                    // Returning here ends the whole FixedUpdate, not only this branch.
                    return;
                }
                
                // Each step changes yAxis by 0.0001, so the full range takes about 110 fixed
                // steps, roughly 2.2 s at the default 0.02 s fixed timestep.
                yAxis -= 0.0001f;

                
               float scale = Mathf.Abs(yAxis);

                rope.transform.localScale = new Vector3(rope.transform.localScale.x, scale, rope.transform.localScale.z);

                
            }

            if (DownUpStat == -1)
            {
                if (yAxis >= 0.01652665f)
                {
                    return;
                }

                

                yAxis += 0.0001f;

                


                float scale = Mathf.Abs(yAxis);

                rope.transform.localScale = new Vector3(rope.transform.localScale.x, scale, rope.transform.localScale.z);

               

                
            }



           
        }

    }
}
