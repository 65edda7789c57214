/*
 * Builds a well piece by piece. When this object enters a "Well"-tagged trigger while isAllow is
 * set, it untags the well, hides the "Blinking" object and retargets the free-look camera in
 * levels 5 and 6. ConstructionMagic then places one copy of placingPrefab per child of the well,
 * and each tween's OnComplete places the next. After all children, or at the level 6 and 7 limits,
 * it hides the prefab and completes the level 3 s later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WellConstruction : MonoBehaviour
{

    public bool isAllow;
    public GameObject placingPrefab;
    [Range(0.1f, 3f)]
    public float timeSpeed = 0.5f;
    public GameObject level5NewCamTarget;
    public GameObject level6NewCamTarget;

    int total;
    int current;   
    GameObject well;
    Vector3 currentPos;
    Vector3 currentScale;
    Vector3 orgScale;
    Quaternion currentRot;

    public void OnTriggerEnter(Collider other)
    {
        print("Trigger entered with: " + other.gameObject.name);
        if (other.tag == "Well" && isAllow)
        {
            // Untagging stops a second entry from restarting the build.
            other.tag = "Untagged";
            well = other.gameObject;

            GameObject.FindGameObjectWithTag("Blinking").gameObject.SetActive(false);

            // Taken before any piece is added; new pieces are appended after the existing
            // children, so GetChild(current) below still finds the originals.
            total = well.transform.childCount;
            current = 0;
            // The scale this object has when the build starts, shrunk step by step in
            // ConstructionMagic.
            orgScale = gameObject.transform.localScale;

            ConstructionMagic(current);
            if (Preferences.Instance.Level == 5)
            {
                FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(level5NewCamTarget.transform);
            }
            else if (Preferences.Instance.Level == 6)
            {
                FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(level6NewCamTarget.transform);
            }

            // Raises the camera's minimum distance from walls to 40 while the well is built.
            FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance= 40f;
        }
    }

    void ConstructionMagic(int n)
    {
        // Only this end path hides this object's renderer; the level 6 and 7 limits below leave it
        // visible.
        if (n >= total)
        {
            transform.GetComponent<MeshRenderer>().enabled = false;
            StartCoroutine(WaitForComplete());

            placingPrefab.SetActive(false);
            return;
        }

        // Levels 6 and 7 complete once n reaches 176 or 159, and place no further child.
        if (Preferences.Instance.Level == 6 )
        {
            if (n >= 176)
            {                
                StartCoroutine(WaitForComplete());
                placingPrefab.SetActive(false);
                return;
            }
        }
        else if (Preferences.Instance.Level == 7 )
        {
            if (n >= 159)
            {
                StartCoroutine(WaitForComplete());
                placingPrefab.SetActive(false);
                return;
            }
        }

        // Each step removes 1/total of the remaining scale, so it shrinks geometrically: with
        // total 4 and scale 1 it goes 0.75, 0.5625, 0.42… and never reaches zero.
        orgScale -= new Vector3(orgScale.x / total, orgScale.y / total, orgScale.z / total);
        transform.DOScale(orgScale, timeSpeed);

        currentPos = well.transform.GetChild(current).transform.position;
        currentRot = well.transform.GetChild(current).transform.rotation;
        currentScale = well.transform.GetChild(current).transform.localScale;

        // Spawned at this object's position so the piece appears to fly out of it into place.
        GameObject piece = Instantiate(placingPrefab, transform.position, currentRot);
        // The piece takes the child's material and mesh, so it copies that part's look.
        piece.GetComponent<MeshRenderer>().material = well.transform.GetChild(current).GetComponent<MeshRenderer>().material;
        piece.transform.SetParent(well.transform);
        piece.GetComponent<MeshFilter>().mesh = well.transform.GetChild(current).GetComponent<MeshFilter>().mesh;
        piece.transform.rotation = currentRot;
        piece.transform.DOScaleX(currentScale.x, timeSpeed);
        piece.transform.DOScaleY(currentScale.y, timeSpeed);
        piece.transform.DOScaleZ(currentScale.z, timeSpeed);

        // Recursion goes through the tween callback, so pieces are placed strictly one after
        // another.
        piece.transform.DOMove(currentPos, timeSpeed).OnComplete(() =>
         {
             current++;
             ConstructionMagic(current);
         });
    }

    IEnumerator WaitForComplete()
    {
        yield return new WaitForSeconds(3f);
        FindObjectOfType<GameManager>().LevelComplete();
    }
}
