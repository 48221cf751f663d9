// Stand-in for the Unity engine: Input, KeyCode and GUILayout. A driver presses a key, a mouse button
// or a GUI button (stand-in only: Input.PressKey, Input.PressMouse, GUILayout.PressButton); the press
// is seen during the next EngineLoop step only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        private static readonly HashSet<int> s_PendingButtons = new HashSet<int>();
        private static readonly HashSet<int> s_Buttons = new HashSet<int>();

        public static Vector3 mousePosition { get; private set; }

        public static void PressKey(KeyCode key)
        {
            s_PendingKeys.Add(key);
        }

        public static void PressMouse(int button, Vector3 position)
        {
            s_PendingButtons.Add(button);
            mousePosition = position;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return s_Buttons.Contains(button);
        }

        /// <summary>
        /// True only in the step after a press, like GetMouseButtonDown; Unity's GetMouseButton
        /// stays true while the button is held.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return s_Buttons.Contains(button);
        }

        internal static void BeginFrame()
        {
            Swap(s_PendingKeys, s_Keys);
            Swap(s_PendingButtons, s_Buttons);
            GUILayout.BeginFrame();
        }

        internal static void EndFrame()
        {
            s_Keys.Clear();
            s_Buttons.Clear();
            GUILayout.EndFrame();
        }

        internal static void Swap<T>(HashSet<T> pending, HashSet<T> current)
        {
            current.Clear();
            current.UnionWith(pending);
            pending.Clear();
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        F7 = 288, F8
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    public static class GUILayout
    {
        private static readonly HashSet<string> s_Pending = new HashSet<string>();
        private static readonly HashSet<string> s_Pressed = new HashSet<string>();

        public static void PressButton(string text)
        {
            s_Pending.Add(text);
        }

        /// <summary>
        /// Options are ignored, and each call with a pressed text returns true for the whole step,
        /// while Unity returns true once, on the click.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return s_Pressed.Contains(text);
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        internal static void BeginFrame()
        {
            Input.Swap(s_Pending, s_Pressed);
        }

        internal static void EndFrame()
        {
            s_Pressed.Clear();
        }
    }
}
