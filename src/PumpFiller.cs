/*
 * Runs a filling machine. Start shows its controls except in level 3; level 9 waits 10 s, blinks
 * the screen and 1.5 s later shows the controls, anchors the camera on part2 and shows the
 * briefing. StartFilling turns three arm parts in sequence before enabling the controls and
 * particles, and held pointer buttons turn the base. LevelComplete is called once MissionDone has
 * been called three times.
 */
using DG.Tweening;
using UnityEngine;

public class PumpFiller : MonoBehaviour
{
    public float rotateSpeed = 10f;
    public GameObject controls;
    public GameObject controlsParent;
    public GameObject basePart;
    public GameObject part6;
    public GameObject part5;
    public GameObject part4;
    public GameObject part3;
    public GameObject part2;
    public GameObject fillingParticles;
    /// <summary>
    /// Set by the pointer down and up handlers and read each frame in Update.
    /// </summary>
    bool moveLeft;
    bool moveRigh;
    public GameObject collectionDetector;
    int count;


    private void Start()
    {
        if (Preferences.Instance.Level == 3)        
            controlsParent.SetActive(false);
        else
            controlsParent.SetActive(true);

        if (Preferences.Instance.Level == 9)
            Invoke("Blinking", 10f);
    }

    void Blinking()
    {
        FindObjectOfType<GameManager>().BlinkingScreen();
        Invoke("ForLevel9", 1.5f);
    }

    void ForLevel9()
    {        
        controlsParent.SetActive(true);
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = part2.transform;
        FindObjectOfType<MissionAI>().txtStory.text = "Press button to operate filling machinary";
        FindObjectOfType<MissionAI>().ShowBriefening();
    }

    void Update()
    {
        // Right takes priority when both are held. The rotation is rotateSpeed degrees per second
        // about the local up axis, so the default 10 turns 10° per second.
        if (moveRigh)
        {
            basePart.transform.Rotate(Vector3.down * rotateSpeed * Time.deltaTime);
        }
        else if (moveLeft)
        {
            basePart.transform.Rotate(Vector3.up * rotateSpeed * Time.deltaTime);
        }
    }

    public void StartFilling(GameObject button)
    {
        button.SetActive(false);
        // Each part turns to fixed local angles, not by an offset, for 5 s each, so the controls
        // appear after 15 s.
        part6.transform.DOLocalRotate(new Vector3(0f, 0f, -54f), 5).OnComplete(() =>
        {
            part5.transform.DOLocalRotate(new Vector3(0f, 0f, -161.281f), 5).OnComplete(() =>
            {
                part4.transform.DOLocalRotate(new Vector3(0f, 0f, -155.281f), 5).OnComplete(() =>
                {
                    print("Start Now");
                    controls.SetActive(true);
                    fillingParticles.SetActive(true);
                });
            });
        });
    }

    public void MissionDone()
    {
        count++;

        // The third call completes the level; later calls also pass this check.
        if (count >= 3)
        {
            FindObjectOfType<GameManager>().LevelComplete();
        }            
    }

    public void DownPointerLeft()
    {
        moveLeft = true;
    }

    public void UpPointerLeft()
    {
        moveLeft = false;
    }

    public void DownPointerRight()
    {
        moveRigh = true;
    }

    public void UpPointerRight()
    {
        moveRigh = false;
    }
}
