// Stand-in for Unity's player on a device (headless host example): the Starter object, fixed-step frames, and typed commands tap PATH, type PATH TEXT, drag PATH DX, drag PATH -> TOPATH, gui LABEL, show, wait N, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program
{
    const float FRAME_TIME = 1f / 30f;

    static void Main()
    {
        new GameObject("Starter").AddComponent<Starter>();

        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double next_frame = 0;
        int frames_left = 0;
        while (true)
        {
            // Commands run between frames; a wait holds the next line back until its frames ran.
            while (frames_left == 0 && lines.TryTake(out string line))
            {
                if (!Apply(line.Trim(), ref frames_left)) { PlayerPrefs.Save(); return; }
            }
            if (frames_left == 0 && lines.IsCompleted) break;
            EngineLoop.Step(FRAME_TIME);
            if (frames_left > 0) frames_left--;
            next_frame += FRAME_TIME;
            int sleep = (int)((next_frame - clock.Elapsed.TotalSeconds) * 1000);
            if (sleep > 0) Thread.Sleep(sleep);
        }
        PlayerPrefs.Save();
    }

    // Returns false on quit.
    static bool Apply(string line, ref int frames_left)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "": break;
            case "quit": return false;
            case "wait":
                if (!int.TryParse(arg, out frames_left) || frames_left < 0) { frames_left = 0; Console.WriteLine("wait: give a frame count"); }
                break;
            case "gui": EngineLoop.PressGui(arg); break;
            case "show":
                foreach (tk2dTextMesh tm in UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)).Cast<tk2dTextMesh>())
                    if (tm.enabled) Console.WriteLine(PathOf(tm.transform) + ": " + tm.text.Replace("\n", "\\n"));
                break;
            case "tap": Tap(arg); break;
            case "type": Type(arg); break;
            case "drag": Drag(arg); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        return true;
    }

    // Presses the tk2dUIItem on the object, or else clicks its collider as a mouse would.
    static void Tap(string path)
    {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy) { Console.WriteLine("tap: no active object " + path); return; }
        tk2dUIItem item = Own<tk2dUIItem>(go);
        if (item != null) { if (!item.Press()) Console.WriteLine("tap: item is off " + path); }
        else if (Own<Collider>(go) != null)
        {
            EngineLoop.Send(go, "OnMouseDown", false);
            EngineLoop.Send(go, "OnMouseUp", false);
        }
        else Console.WriteLine("tap: nothing to press at " + path);
    }

    // Types text into the text input at the path, as the device's keyboard would: "type PATH TEXT", the
    // path being the words before the text that name an active object with a tk2dUITextInput.
    static void Type(string arg)
    {
        for (int i = arg.IndexOf(' '); i > 0; i = arg.IndexOf(' ', i + 1))
        {
            GameObject go = Find(arg.Substring(0, i));
            tk2dUITextInput input = go != null && go.activeInHierarchy ? Own<tk2dUITextInput>(go) : null;
            if (input != null) { input.Text = arg.Substring(i + 1); return; }
        }
        Console.WriteLine("type: no active text input in " + arg);
    }

    // "drag PATH DX": presses the collider at PATH, moves the pointer DX pixels sideways over a few
    // frames and releases it, as a finger on the screen would.
    static void Drag(string arg)
    {
        int arrow = arg.IndexOf(" -> ");
        if (arrow > 0) { DragTo(Find(arg.Substring(0, arrow)), Find(arg.Substring(arrow + 4))); return; }
        int space = arg.LastIndexOf(' ');
        GameObject go = space < 0 ? null : Find(arg.Substring(0, space));
        if (go == null || !go.activeInHierarchy || !float.TryParse(arg.Substring(space + 1), out float dx)) { Console.WriteLine("drag: give an active object's path and a pixel count"); return; }
        Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        EngineLoop.SetMouse(start, true);
        EngineLoop.Send(go, "OnMouseDown", false);
        for (int i = 1; i <= 5; i++)
        {
            EngineLoop.SetMouse(start + new Vector3(dx * i / 5f, 0f, 0f), true);
            EngineLoop.Step(FRAME_TIME);
        }
        EngineLoop.SetMouse(start + new Vector3(dx, 0f, 0f), false);
        EngineLoop.Send(go, "OnMouseUp", false);
        EngineLoop.Step(FRAME_TIME);
    }

    // "drag PATH -> TOPATH": presses the collider at PATH, moves the pointer a few pixels sideways (the
    // pick-up), then by the distance from PATH's object to TOPATH's, and releases it there.
    static void DragTo(GameObject from, GameObject to)
    {
        if (from == null || to == null || !from.activeInHierarchy) { Console.WriteLine("drag: give an active object's path, ->, and a target's path"); return; }
        Vector3 start = new Vector3(Screen.width / 2f + 30f, Screen.height / 2f, 0f);
        Vector3 move = to.transform.position - from.transform.position;
        EngineLoop.SetMouse(start - new Vector3(30f, 0f, 0f), true);
        EngineLoop.Send(from, "OnMouseDown", false);
        for (int i = 0; i <= 5; i++)
        {
            EngineLoop.SetMouse(start + move * (i / 5f), true);
            EngineLoop.Step(FRAME_TIME);
        }
        EngineLoop.SetMouse(start + move, false);
        EngineLoop.Send(from, "OnMouseUp", false);
        EngineLoop.Step(FRAME_TIME);
    }

    // The component on the object itself, if it has one (GetComponent would make a blank one).
    static T Own<T>(GameObject go) where T : Component
    {
        return go.GetComponentsInChildren<T>(true).FirstOrDefault(c => c.gameObject == go);
    }

    // The object at a slash-separated path of names from a root; an active one if there is one.
    static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = null;
        void Walk(Transform t, int i)
        {
            if (t.name != names[i] || found != null && found.activeInHierarchy) return;
            if (i == names.Length - 1) { if (found == null || t.gameObject.activeInHierarchy) found = t.gameObject; return; }
            for (int c = 0; c < t.childCount; c++) Walk(t.GetChild(c), i + 1);
        }
        foreach (GameObject root in EngineLoop.Roots()) Walk(root.transform, 0);
        return found;
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
