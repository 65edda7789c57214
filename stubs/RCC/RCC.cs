// Stand-in for the vehicle physics package: the car controller and its camera hold the fields the
// scripts set and read, with no driving of their own. The host sets gasInput and speed.

public class RCC_CarControllerV3 : UnityEngine.MonoBehaviour
{
    public bool canControl;
    public float gasInput;
    public float speed;
}

public class RCC_Camera : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform playerCar;
}
