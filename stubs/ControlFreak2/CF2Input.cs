// Stand-in for the touch input package: named axes that the host sets and the scripts read.
using System.Collections.Generic;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
