/*
 * Runs a timed level cutscene from Start: after 5 s BlastNow spawns instantiateBody at the
 * position marker and removes the marker, then BlankScreen drives the rest through waits, screen
 * blinks, particles and a 20 s text scroll, and finally anchors the camera to the fire brigade,
 * shows the new objective and enables the arrows, the fire brigade's audio and the drive controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LevelSevenAnimations : MonoBehaviour {

    public GameObject instantiateBody;
    public GameObject position;
    public GameObject animateText;
    public GameObject activeParticles;
    public GameObject fireBrigade;
    public GameObject fireBrigadecontrols;
    public GameObject driveControls;
    public GameObject arrwos;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("BlastNow", 5f);    
    }


    void BlastNow()
    {
        Instantiate(instantiateBody, position.transform.position, Quaternion.identity);
        Destroy(position.gameObject);
        StartCoroutine(BlankScreen());
    }

    IEnumerator BlankScreen()
    {
        yield return new WaitForSeconds(2f);
        FindObjectOfType<GameManager>().BlinkingScreen();
        yield return new WaitForSeconds(1.5f);
        activeParticles.SetActive(true);
        animateText.transform.DOLocalMoveX(-6762f, 20f).SetEase(Ease.Linear);
        // Waits exactly as long as the text tween, so the second blink starts as the scroll ends.
        yield return new WaitForSeconds(20f);
        FindObjectOfType<GameManager>().BlinkingScreen();
        yield return new WaitForSeconds(1.5f);
        FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = fireBrigade.transform;
        FindObjectOfType<MissionAI>().txtStory.text = "Follow arrows and reach to the destination to finish the fire";
        FindObjectOfType<MissionAI>().ShowBriefening();
        arrwos.SetActive(true);
        fireBrigade.GetComponent<AudioSource>().enabled = true;
        driveControls.SetActive(true);
    }
}
