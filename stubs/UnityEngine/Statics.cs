// Stand-in for the Unity engine (headless): Time, Input, Screen, Application, Resources, GUI and Gizmos.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        // Scaled game time, advanced by EngineLoop.Step.
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        // The pointer, set by the host (EngineLoop.SetMouse).
        public static Vector3 mousePosition { get; internal set; }
        internal static bool button_down;

        public static bool GetMouseButton(int button) { return button == 0 && button_down; }
    }

    public static class Screen
    {
        // The headless device reports a plain medium density.
        public static float dpi { get { return 160f; } }

        // A plain landscape phone screen, in pixels.
        public static int width { get { return 960; } }

        public static int height { get { return 640; } }
    }

    public static class Application
    {
        // Set by the game; the host runs at its own fixed frame time. -1 is the platform default.
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        // The assets are missing: each path gives one blank prefab named after its last part.
        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out GameObject go))
                loaded[path] = go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
            return go;
        }
    }

    public static class GUI
    {
        // Labels the host asked to press; they hold for one OnGUI pass.
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        public static bool Button(Rect position, string text) { return pressed.Contains(text); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
