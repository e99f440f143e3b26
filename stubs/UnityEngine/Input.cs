// Stand-in for the Unity engine: Input, read from the pointer and key state the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static bool held, downEdge, upEdge;
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 is tracked, so other buttons always read as not pressed; Unity also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && downEdge; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && upEdge; }
        public static bool GetMouseButton(int button) { return button == 0 && (held || downEdge); }

        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void SetPointer(Vector3 pos, bool down)
        {
            mousePosition = pos;
            if (down && !held) downEdge = true;
            if (!down && held) upEdge = true;
            held = down;
        }

        internal static void PressKey(KeyCode key)
        {
            keysUp.Add(key);
        }

        internal static void EndFrame()
        {
            downEdge = upEdge = false;
            keysUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        Escape
    }
}
