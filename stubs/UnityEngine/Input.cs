// Stand-in for the Unity engine: Input, read from the pointer and key state the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static bool held, downEdge, upEdge;
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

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
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }
}
