// Stand-in for the FinalIK package: the interaction system as a plain part, and the demo's pick-up
// sphere, which only marks its object as held.
namespace RootMotion.FinalIK
{
    public class InteractionSystem : UnityEngine.MonoBehaviour { }
}

namespace RootMotion.Demos
{
    public class PickUpSphere : UnityEngine.MonoBehaviour
    {
        public bool holding;
        public void PickObject() => holding = true;
    }
}
