// Stand-in for the standard assets' cameras: the free-look camera keeps the target it is given, and
// the wall-clip guard holds its closest distance.
namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Transform Target { get; private set; }
        public void SetTarget(UnityEngine.Transform newTransform) => Target = newTransform;
    }

    public class ProtectCameraFromWallClip : UnityEngine.MonoBehaviour
    {
        public float closestDistance = 0.5f;
    }
}
