// Stand-in for Unity Standard Assets' CrossPlatformInputManager: keeps the state of the named
// virtual buttons and axes that the on-screen controls set.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetButtonDown(string name) => buttons[name] = true;
        public static void SetButtonUp(string name) => buttons[name] = false;
        public static void SetAxisPositive(string name) => axes[name] = 1;
        public static void SetAxisNegative(string name) => axes[name] = -1;
        public static void SetAxisZero(string name) => axes[name] = 0;
        public static bool GetButton(string name) => buttons.TryGetValue(name, out bool down) && down;
    }
}
