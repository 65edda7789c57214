/*
 * Stops this vehicle at a "Destination" trigger with a Rigidbody drag of 200, hides the marker so
 * it cannot trigger again, and calls the scene's Counter.Counting.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingFireMachines : MonoBehaviour {

    public GameObject unloading;
    public GameObject loader;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Destination")
        {
            other.gameObject.SetActive(false);
            gameObject.GetComponent<Rigidbody>().drag = 200;
         
            FindObjectOfType<Counter>().Counting();
        }
    }
}
