// The start: builds the game's scene, runs the engine stand-in's frame loop and reads one typed
// command a line from standard input (see README). The server is the SLOTS_SERVER setting.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Application.targetFrameRate = 60;
        GameScene.Build();

        BlockingCollection<string> commands = new BlockingCollection<string>();
        // Console.ReadLine blocks, so it runs on its own thread and hands lines over through the
        // collection, while the main loop only polls with TryTake and never waits on input;
        // IsBackground lets the process end while this thread is still blocked.
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            // Marks the end of input, so IsCompleted turns true once every queued line has been
            // taken.
            commands.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();

        // A queued command runs before any idle frame step, and continue lets several queued
        // commands run back to back; the loop exits when Run returns false, when input has ended
        // and the queue is drained, or when Engine.att_quitRequested is set.
        while (!Engine.att_quitRequested)
        {
            if (commands.TryTake(out string line))
            {
                if (!Run(line)) break;
                continue;
            }
            if (commands.IsCompleted) break;
            Engine.StepPaced();
        }
    }

    /// <summary>one command; false on quit</summary>
    public static bool Run(string line)
    {
        // At most three parts, and the third keeps the rest of the line with its spaces: "type
        // Canvas/Name hello world" gives "type", "Canvas/Name" and "hello world", so a path itself
        // cannot contain a space.
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and steps no frame.
        if (parts.Length == 0) return true;
        string arg = parts.Length > 1 ? parts[1] : "";
        GameObject target = Find(arg);
        // Starts true so commands that need no target, such as show, never print the failure line.
        bool done = true;
        switch (parts[0])
        {
            // Returns before the trailing frame step.
            case "quit": return false;
            case "show": Console.Write(Show()); break;
            case "wait":
                // InvariantCulture makes "0.5" parse the same under every locale; text that is not
                // a number leaves done false.
                done = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
                if (done) Engine.RunFor(seconds);
                break;
            case "click": done = EventSystem.Click(target); break;
            case "press": done = EventSystem.PointerDown(target); break;
            case "release": done = EventSystem.PointerUp(target); break;
            case "type":
                InputField input = target == null ? null : target.GetComponent<InputField>();
                // Only an active, enabled InputField accepts text; with no third part an empty
                // string is typed and submitted.
                done = input != null && input.isActiveAndEnabled;
                if (done) input.TypeAndSubmit(parts.Length > 2 ? parts[2] : "");
                break;
            case "key":
                // Takes a KeyCode member name such as Space, matched case-sensitively.
                done = Enum.TryParse(arg, out KeyCode key);
                if (done) Press(key, () => { });
                break;
            case "tap":
                // Needs an active target and a main camera, because the mouse is first moved to
                // the target's screen point and only then is Mouse0 pressed.
                done = target != null && target.activeInHierarchy && Camera.main != null;
                if (done) Press(KeyCode.Mouse0, () => Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position));
                break;
            // An unknown command returns without the failure line and without a frame step.
            default: Console.WriteLine("unknown command: " + parts[0]); return true;
        }
        if (!done) Console.WriteLine("nothing to " + parts[0] + ": " + arg);
        // One more step after each handled command lets its effects land before the next command
        // is read.
        Engine.StepPaced();
        return true;
    }

    /// <summary>
    /// Calls before first so a mouse position is in place when the key goes down; the key is held
    /// for exactly one step and released with no step after it, leaving the caller's own step to
    /// process the release.
    /// </summary>
    static void Press(KeyCode key, Action before)
    {
        before();
        Input.SetKey(key, true);
        Engine.StepPaced();
        Input.SetKey(key, false);
    }

    /// <summary>the object at that path, active or not</summary>
    public static GameObject Find(string path)
    {
        // Searches inactive objects too; roots are visited in Engine.Roots order and the first
        // transform whose path matches wins, so a duplicate path resolves to the first one found.
        foreach (GameObject root in Engine.Roots())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            {
                if (t.path() == path) return t.gameObject;
            }
        }
        return null;
    }

    /// <summary>every active object with a Text, Button, Toggle, Slider or InputField, by path, with its text or value</summary>
    public static string Show()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (GameObject root in Engine.Roots())
        {
            // Passing false skips inactive objects, so hidden UI is not listed.
            foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
            {
                GameObject go = t.gameObject;
                // Checks run in this order, so an object with both a Text and a Button shows its
                // text; a slider at 1/3 prints "0.33" and at 2 prints "2".
                string value = go.GetComponent<InputField>() != null ? "[input] " + go.GetComponent<InputField>().text
                    : go.GetComponent<Text>() != null ? go.GetComponent<Text>().text
                    : go.GetComponent<Button>() != null ? "[button]"
                    : go.GetComponent<Toggle>() != null ? "[toggle] " + (go.GetComponent<Toggle>().isOn ? "on" : "off")
                    : go.GetComponent<Slider>() != null ? "[slider] " + go.GetComponent<Slider>().value.ToString("0.##", CultureInfo.InvariantCulture)
                    : null;
                // Objects with none of these components are left out.
                if (value != null) sb.AppendLine(t.path() + ": " + value);
            }
        }
        return sb.ToString();
    }
}
