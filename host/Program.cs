/*
 * Drives the game without a device. Main seeds the random generator if asked, builds the scene
 * with the chosen input mode and optional prefs file, and runs one frame. It then reads stdin line
 * by line. Run turns each line into injected input and fixed 1/30 s frames through EngineHost. A
 * failing command prints a "?" line with the usage and the loop goes on, and prefs are saved when
 * input ends.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: builds the scene, then turns typed commands (one a line on stdin) into taps, keys, swipes and frames.
public static class Program
{
    const float Step = 1 / 30f;
    const string Usage = "commands: tap [NAME [N]] | key KEY | swipe left|right|up|down | tilt X | axis NAME VALUE | network on|off | wait SECONDS | show";

    public static void Main(string[] args)
    {
        string prefs = Arg(args, "--prefs"), seed = Arg(args, "--seed");
        if (seed != null) UnityEngine.Random.seed = int.Parse(seed);
        // Input defaults to "keyboard", and the prefs hook is passed only when --prefs was given.
        Scene.Build(Arg(args, "--input") ?? "keyboard", prefs == null ? (Action)null : () => EngineHost.PrefsFile(prefs));
        EngineHost.Frame(Step);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try { Run(w); }
            catch (Exception e) { Console.WriteLine("? " + e.Message.TrimEnd('.') + ". " + Usage); }
        }
        PlayerPrefs.Save(); // as Unity does on quit
    }

    static string Arg(string[] args, string name)
    {
        int at = Array.IndexOf(args, name);
        // Null when the flag is absent or is the last word.
        return at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any locale.
    /// </summary>
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Run(string[] w)
    {
        // A lone word gets "!" added, so bare "tap" and "show" reach their own cases. "show x" and
        // unknown words fall through to the usage.
        switch (w[0] + (w.Length > 1 ? "" : "!"))
        {
            case "tap":
                GameObject go = Find(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                if (go == null) Console.WriteLine("? no active object named " + w[1]);
                else if (!EngineHost.Tap(go)) Console.WriteLine("? " + w[1] + " does not take taps");
                // The frame runs whether or not the tap landed, so timing stays the same.
                EngineHost.Frame(Step);
                break;
            case "key":
                EngineHost.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                EngineHost.Frame(Step);
                break;
            case "tap!":
                // Traced through Touch: Began and Ended at mid-screen, plus one more frame, three
                // frames in all.
                Touch(Vector2.zero, 0, 0);
                break;
            case "swipe":
                Vector2 d = w[1] == "left" ? new Vector2(-1, 0) : w[1] == "right" ? new Vector2(1, 0) : w[1] == "up" ? new Vector2(0, 1) : w[1] == "down" ? new Vector2(0, -1) : throw new ArgumentException("no direction " + w[1]);
                // The swipe is Screen.dpi pixels long, one inch. It begins at mid-screen, moves to
                // 0.4 and then 0.8 of that, and lifts at 0.8, taking five frames with the extra
                // one.
                Touch(d * Screen.dpi, 0, 0.4f, 0.8f, 0.8f);
                break;
            case "tilt":
                // This and the next two cases only set state; no frame runs until a later command.
                EngineHost.SetAcceleration(new Vector3(Num(w[1]), 0, 0));
                break;
            case "axis":
                EngineHost.SetAxis(w[1], Num(w[2]));
                break;
            case "network":
                Application.internetReachability = w[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            case "wait":
                // Seconds become whole frames: "wait 1" runs 30 frames, and "wait 0.01" rounds to
                // none.
                for (int i = (int)Math.Round(Num(w[1]) / Step); i > 0; i--) EngineHost.Frame(Step);
                break;
            case "show!":
                // Only non-empty text whose renderer, if any, is on and that no disabled camera
                // hides is listed, with line breaks flattened.
                foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
                    if (t.text.Length > 0 && (t.renderer == null || t.renderer.enabled) && Seen(t.transform))
                        Console.WriteLine(t.name + ": " + t.text.Replace("\n", " "));
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    // Drawn unless a camera it sits under is switched off (the menu during a run).
    static bool Seen(Transform t)
    {
        // Walks up to the root; a disabled camera on any ancestor, or on the object itself, hides
        // it.
        for (; t != null; t = t.parent)
            if (t.camera != null && !t.camera.enabled) return false;
        return true;
    }

    // The n-th active object with that name.
    public static GameObject Find(string name, int n)
    {
        // n counts down on each name match, so an n of 0 or less returns no object.
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
            if (g.name == name && --n == 0) return g;
        return null;
    }

    // A finger that touches the middle of the screen, is at those parts of `d` one frame each, and lifts at the last.
    static void Touch(Vector2 d, params float[] part)
    {
        // Screen centre: for example 800x600 gives (400, 300).
        Vector2 p = new Vector2(Screen.width / 2f, Screen.height / 2f);
        for (int i = 0; i < part.Length; i++)
        {
            Vector2 q = p + d * part[i];
            // The first part begins the touch, the last ends it, and any between move it.
            TouchPhase ph = i == 0 ? TouchPhase.Began : i == part.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved;
            EngineHost.SetTouches(new Touch(q, ph));
            EngineHost.Frame(Step);
        }
        EngineHost.Frame(Step);
    }
}
