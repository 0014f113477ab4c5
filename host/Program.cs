/*
 * Drives the game from text. Main registers every scene, loads scene 0 and then passes each
 * standard-input line to Run until input ends or a line reads quit. Run splits the line with
 * Split, dispatches on the first word and returns whatever should be printed, which is empty on
 * success. Input commands reach the game through Pointer, Input.KeyUp or a button's onClick, each
 * followed by Engine.Frame. The hit and show commands walk the live object list from
 * Engine.Objects. A malformed or missing argument produces a bad command message instead of ending
 * the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: starts at scene 0, reads one command a line from standard input and runs the
/// frame loop (commands in README.md).
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Scenes are registered before the first load, because loading by index or name needs them
        // in place.
        Scenes.Register();
        Run("load 0");
        string line;
        // Trim lets a quit with surrounding spaces end the loop, and end of input (null) ends it
        // too.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>Runs one command; returns what it prints.</summary>
    public static string Run(string line)
    {
        List<string> args = Split(line);
        // A blank or all-whitespace line splits to nothing and prints nothing.
        if (args.Count == 0) return "";
        try
        {
            // A missing argument makes args[n] throw ArgumentOutOfRangeException, which derives
            // from ArgumentException, so it reaches the catch below as a bad command.
            switch (args[0])
            {
                case "load":
                    int index;
                    // A numeric argument is taken as a scene index and any other text as a scene
                    // name; one frame then runs after the load.
                    Engine.Load(int.TryParse(args[1], out index) ? index : Engine.SceneIndex(args[1]));
                    Engine.Frame();
                    return "";
                case "frames": Frames(int.Parse(args[1])); return "";
                // Seconds become whole frames by dividing by Engine.FrameTime and rounding to the
                // nearest, so a wait shorter than half a frame runs no frame at all.
                case "wait": Frames((int)Math.Round(Number(args[1]) / Engine.FrameTime)); return "";
                case "tap":
                    // A tap is a press and a release at one point, each followed by its own frame,
                    // so it takes two frames.
                    Pointer(TouchPhase.Began, Number(args[1]), Number(args[2]));
                    Pointer(TouchPhase.Ended, Number(args[1]), Number(args[2]));
                    return "";
                case "press": Pointer(TouchPhase.Began, Number(args[1]), Number(args[2])); return "";
                case "release": Pointer(TouchPhase.Ended, Number(args[1]), Number(args[2])); return "";
                case "drag": Drag(Number(args[1]), Number(args[2]), Number(args[3]), Number(args[4]), int.Parse(args[5])); return "";
                case "key":
                    // Frames run both before and after the key, so the key lands between two
                    // frames.
                    Engine.Frame();
                    Input.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), args[1]));
                    Engine.Frame();
                    return "";
                case "click":
                    Button button = Find<Button>(args[1]);
                    // Find gives null for a missing object, a missing Button or a disabled one,
                    // and this check catches all three.
                    if (!button) return "no active button named " + args[1] + "\n";
                    // onClick runs directly, with no pointer event, and one frame follows.
                    button.onClick.Invoke();
                    Engine.Frame();
                    return "";
                case "type":
                    InputField field = Find<InputField>(args[1]);
                    if (!field) return "no active input field named " + args[1] + "\n";
                    // No frame runs here, and a missing text argument empties the field.
                    field.text = args.Count > 2 ? args[2] : "";
                    return "";
                case "hit": return Hit(args[1], args[2]);
                case "pref":
                    // The RemovedAllAds key is refused and left unchanged; any other key is stored
                    // as an integer.
                    if (args[1] == "RemovedAllAds") return "pref refuses RemovedAllAds: only a completed purchase sets it\n";
                    PlayerPrefs.SetInt(args[1], int.Parse(args[2]));
                    return "";
                case "show": return Show();
            }
            return "unknown command: " + args[0] + "\n";
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException)
        {
            // Only argument, format and overflow failures become this message; any other exception
            // propagates out of Run.
            return "bad command: " + line + "\n";
        }
    }

    /// <summary>
    /// Splits on whitespace outside double quotes and drops the quotes themselves, which may sit
    /// mid-word. For example, type X "a b" gives three arguments, the last being a b. A lone ""
    /// gives one empty argument, because a quote starts an argument even with no characters after
    /// it. An unclosed quote runs to the end of the line.
    /// </summary>
    static List<string> Split(string line)
    {
        List<string> args = new List<string>();
        StringBuilder current = null;
        bool quoted = false;
        foreach (char c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                current = current ?? new StringBuilder();
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (current != null) args.Add(current.ToString());
                current = null;
            }
            else (current = current ?? new StringBuilder()).Append(c);
        }
        if (current != null) args.Add(current.ToString());
        return args;
    }

    static float Number(string text)
    {
        // Invariant culture keeps the decimal point a dot, so 0.5 parses the same under any system
        // locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static void Pointer(TouchPhase phase, float x, float y)
    {
        Input.Pointer(phase, new Vector2(x, y));
        Engine.Frame();
    }

    /// <summary>A touch from 1 to 2 over the given frames; the last step is the release.</summary>
    static void Drag(float x1, float y1, float x2, float y2, int frames)
    {
        // A frame count under one is treated as one. For drag 0 0 10 0 2 the steps are a press at
        // (0,0), a move at (5,0) and a release at (10,0), three frames in all.
        frames = Math.Max(frames, 1);
        Pointer(TouchPhase.Began, x1, y1);
        for (int i = 1; i <= frames; i++)
        {
            Pointer(i < frames ? TouchPhase.Moved : TouchPhase.Ended, x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames);
        }
    }

    /// <summary>
    /// GameObject.Find only finds active objects, and the enabled check on top makes a disabled
    /// component count as absent.
    /// </summary>
    static T Find<T>(string name) where T : Behaviour
    {
        GameObject go = GameObject.Find(name);
        T found = go ? go.GetComponent<T>() : null;
        return found && found.enabled ? found : null;
    }

    /// <summary>A contact between A and the active B nearest to it, sent to both: trigger if either collider is one, else collision; 2D where both are.</summary>
    static string Hit(string nameA, string nameB)
    {
        // A is whatever GameObject.Find returns for its name. B is chosen among every object
        // Engine.Objects yields, keeping the active one closest to A when several share the name.
        // If A is absent, no B is picked.
        GameObject a = GameObject.Find(nameA), b = null;
        foreach (GameObject go in Engine.Objects())
        {
            if (a && go.name == nameB && go.activeInHierarchy && (!b || Distance(a, go) < Distance(a, b))) b = go;
        }
        // A missing A is reported ahead of a missing B.
        if (!a || !b) return "no active object named " + (a ? nameB : nameA) + "\n";
        Collider2D a2D = a.GetComponent<Collider2D>(), b2D = b.GetComponent<Collider2D>();
        Collider a3D = a.GetComponent<Collider>(), b3D = b.GetComponent<Collider>();
        // Enabled 2D colliders on both sides take precedence. Otherwise enabled 3D colliders are
        // needed on both, and any other combination sends nothing.
        if (a2D && b2D && a2D.enabled && b2D.enabled)
        {
            bool trigger = a2D.isTrigger || b2D.isTrigger;
            // Each side receives the other's collider: the bare collider for a trigger message, or
            // a Collision2D wrapping it for a collision.
            a.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)b2D : new Collision2D { collider = b2D });
            b.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)a2D : new Collision2D { collider = a2D });
        }
        else if (a3D && b3D && a3D.enabled && b3D.enabled)
        {
            bool trigger = a3D.isTrigger || b3D.isTrigger;
            a.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b3D : new Collision { collider = b3D });
            b.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a3D : new Collision { collider = a3D });
        }
        else return "no contact: " + nameA + " and " + nameB + " have no enabled colliders of one kind\n";
        return "";
    }

    static float Distance(GameObject a, GameObject b)
    {
        return (a.transform.position - b.transform.position).magnitude;
    }

    /// <summary>Each active Text as name: text, Slider as name: value/max, Button as [name].</summary>
    static string Show()
    {
        // The first line names the loaded level. Each object can then add up to three lines, one
        // for each enabled Text, Slider and Button it carries.
        StringBuilder screen = new StringBuilder("-- " + Application.loadedLevelName + "\n");
        foreach (GameObject go in Engine.Objects())
        {
            if (!go.activeInHierarchy) continue;
            Text text = go.GetComponent<Text>();
            Slider slider = go.GetComponent<Slider>();
            Button button = go.GetComponent<Button>();
            if (text && text.enabled) screen.Append(go.name + ": " + text.text + "\n");
            // The 0.## format drops trailing zeros and keeps at most two decimals, so a value of
            // 1/3 with a max of 10 prints 0.33/10.
            if (slider && slider.enabled) screen.Append(go.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + slider.maxValue.ToString("0.##", CultureInfo.InvariantCulture) + "\n");
            if (button && button.enabled) screen.Append("[" + go.name + "]\n");
        }
        return screen.ToString();
    }
}
