/*
 * Pushes an object named UpComing upward while it stays in this trigger. The trigger callbacks
 * record the object and set moveUp, and Update moves it up 10 units a second while its local y is
 * at least 8.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour
{
    bool moveUp;
    GameObject upCommingObject;
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "UpComing")
        {
            upCommingObject = other.gameObject;
            moveUp = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "UpComing")
        {
            upCommingObject = null;
            moveUp = false;
        }
    }
    void Update()
    {
        if (moveUp && upCommingObject)
        {
            if (upCommingObject.transform.localPosition.y >= 8)
            {
                upCommingObject.transform.Translate(Vector3.up * 10 * Time.deltaTime);
            }
        }
    }
   
}
