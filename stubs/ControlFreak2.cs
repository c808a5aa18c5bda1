// Stand-in for Control Freak 2 (touch input): reads the key that the host holds down for one frame.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKey(KeyCode key) { return Engine.key == key; }
    }
}
