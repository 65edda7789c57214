/*
 * Spins this object each frame about every selected local axis by turnSpeed × direction degrees
 * per frame, not scaled by time; 10 at 60 frames per second is 600° per second, and several
 * selected axes add up.
 */
using UnityEngine;

public class WheelMover : MonoBehaviour
{

    [Header("Select any of rotation axis")]
    public bool X;
    public bool Y;
    public bool Z;

    public float turnSpeed = 10f;
    public float direction = 1f;

    private void Start()
    {

    }

    void Update()
    {
        if (X)
        {
            transform.Rotate((turnSpeed * direction), 0,0);
        }

        if (Y)
        {
            transform.Rotate(0, (turnSpeed * direction), 0);
        }

        if (Z)
        {
            transform.Rotate(0, 0, (turnSpeed * direction));
        }
    }
}
