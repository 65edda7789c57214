// Stand-in for TextMesh Pro: one empty type, so that the scripts' "using TMPro;" compiles.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour { }
}
