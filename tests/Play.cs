using System;
using UnityEngine;

// The jobs as a player drives them: the scene as the host builds it, then the host's typed commands (host/Program.cs).
static class Play
{
    // A fresh game; `setup` runs before the first frame (what earlier launches saved). The intro counts as seen unless asked.
    public static void Boot(Action setup = null, bool intro = false, string input = "keyboard")
    {
        Scene.Build(input);
        if (!intro) PlayerPrefs.SetInt("InroDone", 1);
        if (setup != null) setup();
        Do("wait 2");
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Program.Run(c.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
    }

    public static GameObject Find(string name) { return Program.Find(name, 1); }
    public static T Get<T>(string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }
    public static string Text(string name) { return Get<TextMesh>(name).text; }
}
