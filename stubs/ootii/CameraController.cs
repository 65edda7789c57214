// Stand-in for the ootii camera package: the controller holds the anchor it follows.
namespace com.ootii.Cameras
{
    public class CameraController : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Transform Anchor;
    }
}
