/*
 * Logs every trigger contact and, on level 3 only, grows each entering "PickAble" object to scale
 * 1 over 20 s, then fills the progress bar.
 */
using UnityEngine;
using DG.Tweening;

public class MixturePumpFiller : MonoBehaviour {

    float scalValue = 0.01f;
    GameObject myObject;

    private bool scal = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (scal)
        {
            myObject.transform.localScale = new Vector3(0, 0, 0);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        print("Trigger with: " + other.gameObject.name);
        if (other.gameObject.tag == "PickAble")
        {
            if (Preferences.Instance.Level == 3)
            {
                // Removing the BoxCollider stops the same object from triggering this again while
                // it grows.
                Destroy(other.gameObject.GetComponent<BoxCollider>());
                other.transform.DOScale(1f, 20f).OnComplete(() => {

                    FindObjectOfType<ProgressBar>().Progress(100);
                });
            }
        }
    }
}
