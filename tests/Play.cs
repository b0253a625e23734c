using System;
using System.IO;
using UnityEngine;

// The game as a player drives it: the scene as the host builds it, then the host's typed commands (host/Program.cs).
static class Play
{
    // A fresh game; `setup` runs before the first frame (what earlier launches saved). The intro counts as seen unless asked.
    public static void Boot(Action setup = null, bool intro = false, string input = "keyboard")
    {
        // A fixed seed makes every boot draw the same random values.
        UnityEngine.Random.seed = 3;
        Scene.Build(input);
        // Set before setup runs, so setup can still change it.
        if (!intro) PlayerPrefs.SetInt("InroDone", 1);
        if (setup != null) setup();
        // Two seconds let the boot finish before the test looks at the menu.
        Do("wait 2");
    }

    // The next launch: what this one saved goes to a prefs file, and a fresh scene loads it as the host's --prefs does.
    public static void Relaunch()
    {
        string file = Path.Combine(Path.GetTempPath(), "spiritrun-tests.prefs");
        // Removes a file left by an earlier test, so its prefs do not carry over.
        File.Delete(file);
        // Set before Save, so this launch's prefs are written into that file.
        EngineHost.PrefsFile(file);
        PlayerPrefs.Save();
        Scene.Build("keyboard", () => EngineHost.PrefsFile(file));
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Program.Run(c.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
    }

    public static void Save(string key, int value) { ((IntEnc)value).SerializeStr(key); }
    /// <summary>
    /// -1 when the key is missing or the value is rejected.
    /// </summary>
    public static int Saved(string key) { return IntEnc.DeSerializeFromStr(key, -1).GetValue(); }

    public static GameObject Find(string name) { return Program.Find(name, 1); }
    public static T Get<T>(string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }
    public static string Text(string name) { return Get<TextMesh>(name).text; }
}
