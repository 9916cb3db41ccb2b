// TouchControlsKit, the touch controls: a plain stand-in. A control's axis reads the value that
// the host last fed for it, 0 until then.
using System.Collections.Generic;

namespace TouchControlsKit
{
    public static class TCKInput
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string controlName, string axisName) =>
            axes.TryGetValue(controlName + "/" + axisName, out float value) ? value : 0;

        public static void SetAxis(string controlName, string axisName, float value) => axes[controlName + "/" + axisName] = value;
    }
}
