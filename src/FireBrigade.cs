/*
 * Aims a fire truck's operable part and reacts when the truck reaches its mission target.
 * FixedUpdate turns operateObject about its local Y axis (stateLeftRigh) and X axis (stateUpDown)
 * by 0.4 degrees per physics step, within signed limits. A state of 1 or -1 moves the part and any
 * other value holds it. Entering a "Destination"-tagged trigger on the listed levels destroys the
 * target, updates the MissionAI briefing and shows the controls, and StartWatering switches on the
 * particles.
 */
using UnityEngine;

public class FireBrigade : MonoBehaviour {

    public GameObject particles;
    public float moveSpeed = 20.0f;
    /// <summary>
    /// These states are integers, and only 1 and -1 have an effect in FixedUpdate.
    /// </summary>
    public int stateLeftRigh,stateUpDown;
    public float maxRotatePart, minRotatePart,maxUpDown,minUpDown;
    public GameObject operateObject,controls;
    /// <summary>
    /// angle1 is not read in this class; angle is reused by both switches.
    /// </summary>
    private float angle, angle1;

    void Start()
    {
        // The truck's AudioSource is enabled only on level 6.
        if(Preferences.Instance.Level == 6)
        {
            GetComponent<AudioSource>().enabled = true;
        }
    }
    public void StartWatering() {
        particles.SetActive(true);

    }
    void OnTriggerEnter(Collider other)
    {
        print("Trigger with: "+other.gameObject.name);
        if(other.gameObject.tag == "Destination")
        {
            // Only levels 5, 6, 7, 9 and 10 react to a destination, and on any other level the
            // target stays.
            if (Preferences.Instance.Level == 5|| Preferences.Instance.Level == 6 || Preferences.Instance.Level == 7 || Preferences.Instance.Level == 9 || Preferences.Instance.Level == 10)
            {
                Destroy(other.gameObject);   //Destroy target
                FindObjectOfType<MissionAI>().txtStory.text = "Press button to finish fire";
                FindObjectOfType<MissionAI>().ShowBriefening();
                // The controls shown here are the ones the briefing text asks the player to press.
                controls.SetActive(true);
            }
            
        }


    }
    void FixedUpdate()
    {
        switch (stateLeftRigh)
        {
            case (1):    // To move the Part to left
                angle = operateObject.transform.localEulerAngles.y;
                // Maps the euler angle to -180..180, for example 300 to -60, so it can be compared
                // with minRotatePart.
                angle = (angle > 180.0f) ? angle - 360.0f : angle;
                if (angle < maxRotatePart)
                {
                    operateObject.transform.localEulerAngles += new Vector3(0f, 0.4f, 0f);
                }
                break;

            case (-1):   // To move the Part to right
                angle = operateObject.transform.localEulerAngles.y;
                angle = angle > 180.0f ? angle - 360.0f : angle;
                if (angle > minRotatePart)
                {
                    operateObject.transform.localEulerAngles -= new Vector3(0f, 0.4f, 0f);
                }
                break;
        }
        switch (stateUpDown)
        {
            case (1):
                angle = operateObject.transform.localEulerAngles.x;
                angle = (angle > 180.0f) ? angle - 360.0f : angle;
                // The limit is checked before stepping, so the part can pass maxUpDown by up to
                // 0.4 degrees.
                if (angle < maxUpDown)
                {
                    operateObject.transform.localEulerAngles += new Vector3(0.4f, 0f, 0f);
                }
                break;

            case (-1):
                angle = operateObject.transform.localEulerAngles.x;
                angle = angle > 180.0f ? angle - 360.0f : angle;
                if (angle > minUpDown)
                {
                    operateObject.transform.localEulerAngles -= new Vector3(0.4f, 0f, 0f);
                }
                break;
        }
    }

}
