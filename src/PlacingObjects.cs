/*
 * Moves a group of objects one after another onto matching target transforms, starting each tween
 * in the previous one's OnComplete. When the last object lands in levels 10, 12 or 13, it moves on
 * to the next group: it re-enables the placer, resets the hook, blinks the screen and 2.5 s later
 * shows only that group. placingObjectsPositions needs at least as many entries as placingObjects.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PlacingObjects : MonoBehaviour
{
    /// <summary>
    /// Only the entry at index placing is left active once WaitForAnother runs.
    /// </summary>
    public GameObject[] placingParents;
    public GameObject[] placingObjects;
    public Transform[] placingObjectsPositions;
    public GameObject placer;
    /// <summary>
    /// Index of the next object to place, raised by one in each tween's OnComplete.
    /// </summary>
    public int count;
    public int placing;
    public GameObject crane;
    public GameObject cranePosition;
    public GameObject cranParent;
    public float animationSpeed = 1f;

    public void PlacingNow()
    {
        // Unparented first so the tween moves it in world space, free of its old parent.
        placingObjects[count].transform.parent = null;
        placingObjects[count].transform.DORotate(new Vector3(placingObjectsPositions[count].eulerAngles.x, placingObjectsPositions[count].eulerAngles.y, placingObjectsPositions[count].eulerAngles.z), animationSpeed, RotateMode.Fast);
        placingObjects[count].transform.DOMove(placingObjectsPositions[count].transform.position, animationSpeed).OnComplete(() =>
        {
            // With 3 objects, count goes 1, 2, 3, and at 3 it equals the length, so the chain
            // stops.
            count++;

            if (count < placingObjects.Length)
            {
                PlacingNow();
            }
            else if (count == placingObjects.Length)
            {
                if (Preferences.Instance.Level == 10 || Preferences.Instance.Level == 12 || Preferences.Instance.Level == 13)
                {
                    print("Calling and placing count is " + placing);

                    // With 4 parents, placing can rise only to 3, after which finishing a group
                    // starts nothing further.
                    if (placing < placingParents.Length-1)
                    {
                        placing++;
                        placer.SetActive(true);
                        FindObjectOfType<Hook>().isPick = false;
                        FindObjectOfType<GameManager>().BlinkingScreen();
                        StartCoroutine(WaitForAnother());

                        print("Placing count: " + placing);
                    }
                }
            }
        });
    }

    IEnumerator WaitForAnother()
    {
        yield return new WaitForSeconds(2.5f);

        FindObjectOfType<MissionAI>().txtStory.text = "Place next parts";
        // In level 12 the crane is moved to cranePosition and reparented when the fourth group
        // (index 3) comes up.
        if (Preferences.Instance.Level == 12 && placing == 3)
        {
            crane.transform.position = cranePosition.transform.position;
            crane.transform.rotation = cranePosition.transform.rotation;
            crane.transform.parent = cranParent.transform;
        }

        // Leaves exactly the group at index placing active.
        for (int i = 0; i < placingParents.Length; i++)
        {
            if (i == placing)                
                placingParents[i].SetActive(true);                
            else
                placingParents[i].SetActive(false);
        }
    }
}
