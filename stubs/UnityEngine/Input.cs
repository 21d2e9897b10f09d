// Stand-in for UnityEngine's Input and KeyCode (headless): keys come from Host.PressKey, each held for
// the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_HeldBefore = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Held.Contains(key) && !s_HeldBefore.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_HeldBefore.Contains(key) && !s_Held.Contains(key);
        }

        internal static void Press(KeyCode key)
        {
            s_Pressed.Add(key);
        }

        internal static void BeginFrame()
        {
            s_HeldBefore = s_Held;
            s_Held = new HashSet<KeyCode>(s_Pressed);
            s_Pressed.Clear();
        }

        internal static void Reset()
        {
            s_Pressed.Clear();
            s_Held = new HashSet<KeyCode>();
            s_HeldBefore = new HashSet<KeyCode>();
        }
    }

    /// <summary>
    /// The keys the scripts check, with Unity's values.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        C = 99,
    }
}
