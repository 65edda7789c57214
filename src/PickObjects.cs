/*
 * Destroys this object when it hits "Destroyer" in level 3, and in level 1 advances the progress
 * bar when it enters the "Final" trigger.
 */
using DG.Tweening;
using UnityEngine;

public class PickObjects : MonoBehaviour
{
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "Destroyer" && Preferences.Instance.Level == 3)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Final" && Preferences.Instance.Level == 1)
            FindObjectOfType<ProgressBar>().Progress(100);
    }
}
