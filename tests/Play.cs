using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The jobs as a player drives them: the scene as the host builds it, then the host's typed commands (host/Program.cs).
static class Play
{
    // A fresh game; `setup` runs before the first frame (what earlier launches saved). The intro counts as seen unless asked.
    public static void Boot(Action setup = null, bool intro = false, string input = "keyboard")
    {
        UnityEngine.Random.seed = 3;
        Scene.Build(input);
        if (!intro) PlayerPrefs.SetInt("InroDone", 1);
        if (setup != null) setup();
        Do("wait 2");
    }

    // The next launch: a fresh scene with what this one saved (the engine stand-in keeps PlayerPrefs in one dictionary).
    public static void Relaunch()
    {
        Dictionary<string, object> prefs = (Dictionary<string, object>)typeof(PlayerPrefs).GetField("prefs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Dictionary<string, object> saved = new Dictionary<string, object>(prefs);
        Scene.Build("keyboard", () => { foreach (KeyValuePair<string, object> p in saved) prefs[p.Key] = p.Value; });
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Program.Run(c.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
    }

    public static GameObject Find(string name) { return Program.Find(name, 1); }
    public static T Get<T>(string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }
    public static string Text(string name) { return Get<TextMesh>(name).text; }
}
