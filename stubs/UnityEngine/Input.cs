// Stand-in for UnityEngine.Input: keys, mouse and axes as the host sets them for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> next = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> previous = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; private set; }

        public static bool anyKeyDown => down.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// An unknown axis gives 0 in this stub, unlike Unity, which throws.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        // Host calls.
        public static void SetHeldKeys(IEnumerable<KeyCode> keys)
        {
            next.Clear();
            next.UnionWith(keys);
        }

        public static void SetMousePosition(Vector3 position) => mousePosition = position;

        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void BeginFrame()
        {
            held.Clear();
            held.UnionWith(next);
            down.Clear();
            down.UnionWith(held);
            down.ExceptWith(previous);
            up.Clear();
            up.UnionWith(previous);
            up.ExceptWith(held);
        }

        internal static void EndFrame()
        {
            previous.Clear();
            previous.UnionWith(held);
        }

        internal static void Clear()
        {
            next.Clear();
            held.Clear();
            previous.Clear();
            down.Clear();
            up.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
