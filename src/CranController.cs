/*
 * Moves a crane each physics step from three input states. StateRotatPart turns the rotating part
 * 0.4 degrees per step within its min and max. StateScroll slides the trolley along local z
 * between 4 and 55.86 at 5 units a second. DownUpStat changes the rope's y scale by 0.05 per step
 * between about 0.1 and 10.6. Each step also snaps the hook and base to their anchor transforms,
 * and the audio source is enabled while any state is 1 or -1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class CranController : MonoBehaviour
{
    [Header("Basic Excvator Controlls")]
    public Transform rotatPart;
    public Transform scrollPart;
    public float minRotatePart;
    public float maxRotatePart;
    public float minScroll;
    public float maxScroll;
    public int StateRotatPart;
    public int StateScroll; 
    public GameObject controls;
    public GameObject rope;
    public GameObject hook;
    public Transform position;
    public Transform hookPosition;
    public AudioSource audioSource;
    public GameObject base1;
    public Transform basePoint;
    /// <summary>
    /// Current y scale of the rope, starting at 9; the hook buttons change it by 0.05 per physics
    /// step.
    /// </summary>
    float yAxis = 9f;
    float angle;
    public bool stop;
    public int DownUpStat;
    bool moveDown;
    bool moveUp;
    // Start is called before the first frame update
    void Start()
    {
        // The control panel is hidden in level 2 and shown in every other level.
        if (Preferences.Instance.Level == 2)
        {
            controls.SetActive(false);
        }
        else
        {
            controls.SetActive(true);
        }
    }
    private void FixedUpdate()
    {
        if(StateRotatPart==1 || StateRotatPart==-1 || StateScroll==1 || StateScroll == -1 || DownUpStat ==1 || DownUpStat == -1)
        {
            audioSource.enabled = true;
        }
      else
        {
            audioSource.enabled = false;
        }
        // While stop is set, the hook and base stop following their anchors and no input moves the
        // crane; WaitToTrue clears it after 2 s.
        if (!stop)
        {
            hook.transform.position = hookPosition.transform.position;
            base1.transform.position = basePoint.transform.position;
            switch (StateRotatPart)
            {
                case 1:
                    angle = rotatPart.transform.localEulerAngles.y;
                    // localEulerAngles gives values from 0 to 360, so values above 180 become
                    // negative for comparison with signed limits; 350 becomes -10.
                    angle = (angle > 180) ? angle - 360 : angle;
                    if (angle < maxRotatePart)
                    {
                        // The step is per physics step, not scaled by time, and the limit is
                        // checked before the step, so the angle can pass maxRotatePart by up to
                        // 0.4 degrees.
                        rotatPart.localEulerAngles += new Vector3(0, 0.4f, 0);
                    }
                    break;
                case -1:
                    angle = rotatPart.transform.localEulerAngles.y;
                    angle = (angle > 180) ? angle - 360 : angle;
                    if (angle > minRotatePart)
                    {
                        rotatPart.localEulerAngles -= new Vector3(0, 0.4f, 0);
                    }
                    break;
            }
            switch (StateScroll)
            {
                case 1:
                    if (scrollPart.transform.localPosition.z < 55.86f)
                    {
                        scrollPart.transform.Translate(Vector3.forward * Time.deltaTime * 5);
                    }
                    else
                    {
                        // At the trolley limit the trolley stops; a held hook button still moves
                        // the hook.
                        break;
                    }
                    break;
                case -1:
                    if (scrollPart.transform.localPosition.z > 4)
                    {
                        scrollPart.transform.Translate(-Vector3.forward * Time.deltaTime * 5);
                    }
                    else
                    {
                        break;
                    }
                    break;
            }
            if(DownUpStat == 1)
            {
                if(yAxis>0.1f)
                {
                    yAxis -= 0.05f;
                    float scale = Mathf.Abs(yAxis);
                    rope.transform.localScale = new Vector3(rope.transform.localScale.x, scale,rope.transform.localScale.z);
                }
                else
                {
                    return;
                }
            }
            if (DownUpStat == -1)
            {
                // This check also runs before adding: from 9, 32 steps reach about 10.6 and one
                // more gives about 10.65, the largest value the scale takes.
                if (yAxis < 10.61559f)
                {
                    yAxis += 0.05f;
                    float scale = Mathf.Abs(yAxis);
                    rope.transform.localScale = new Vector3(rope.transform.localScale.x, scale, rope.transform.localScale.z);
                }
                else
                {
                    return;
                }
            }
          
        }
      
    }
   

    IEnumerator WaitToTrue()
    {
        yield return new WaitForSeconds(2);
        stop = false;
    }
    /// <summary>
    /// UI pointer handlers: pressing sets DownUpStat to 1 (rope scale shrinks) or -1 (rope scale
    /// grows), and releasing sets it back to 0.
    /// </summary>
    public void DownPointerDown()
    {
        DownUpStat = 1;
    }
    public void DownPointerUp()
    {
        DownUpStat = 0;
    }
    public void UpPointerDown()
    {
        DownUpStat = -1;
    }
    public void UpPointerUp()
    {
        DownUpStat = 0;
    }
}
