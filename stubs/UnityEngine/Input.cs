// Stand-in for the Unity engine's Input: the keys, mouse and touches that the host sets for a
// frame (through Engine's Hold/Press/Touch calls). Not Unity: just enough to run the project.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];
        internal static bool mouse;
        private static bool mouseBefore;

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>The host moves no axes: always at rest.</summary>
        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouse;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouse && !mouseBefore;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouse && mouseBefore;
        }

        internal static void EndFrame()
        {
            mouseBefore = mouse;
            mouse = false;
            keys.Clear();
            touches = new Touch[0];
        }
    }
}
