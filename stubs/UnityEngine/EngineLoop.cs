// Stand-in for the Unity engine (headless): the player loop and the few hooks a host program drives it by.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // The scene's root objects, in creation order.
        public static GameObject[] Roots()
        {
            return GameObject.all.Where(g => g.transform.parent == null && !g.is_asset).ToArray();
        }

        // One frame: time, Start, Update, coroutines, LateUpdate, OnGUI, end-of-frame coroutines.
        public static void Step(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Coroutine.frame++;
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject root in Roots()) Collect(root, scripts);
            foreach (MonoBehaviour s in scripts)
                if (s.isOn && !s.started) { s.started = true; s.Send("Start"); }
            Each(scripts, "Update");
            Coroutine.Run(false);
            Each(scripts, "LateUpdate");
            Each(scripts, "OnGUI");
            GUI.pressed.Clear();
            Coroutine.Run(true);
        }

        // Makes GUI.Button with this label return true in the next OnGUI pass.
        public static void PressGui(string label) { GUI.pressed.Add(label); }

        // The pointer's position and whether its button is held.
        public static void SetMouse(Vector3 position, bool down) { Input.mousePosition = position; Input.button_down = down; }

        // Sends a message to the scripts on the object (and on its children when children is true).
        public static void Send(GameObject go, string message, bool children)
        {
            IEnumerable<MonoBehaviour> scripts = children ? go.GetComponentsInChildren<MonoBehaviour>(true) : go.components.OfType<MonoBehaviour>();
            foreach (MonoBehaviour s in scripts.ToArray())
                if (s.isOn) s.Send(message);
        }

        static void Collect(GameObject go, List<MonoBehaviour> scripts)
        {
            if (!go.activeInHierarchy) return;
            scripts.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, scripts);
        }

        static void Each(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour s in scripts)
                if (s.isOn && s.started) s.Send(message);
        }
    }
}
