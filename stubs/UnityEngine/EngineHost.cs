// Plain stand-in for the Unity 4 API: the host-facing side (not Unity API) that does the engine's part: load, frames, input.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Exceptions thrown by game code inside Awake/Start/Update, coroutines, messages and invokes (logged and survived, as in Unity).
        public static List<Exception> Exceptions { get { return Engine.exceptions; } }

        public static void Reset()
        {
            Engine.Reset();
            taps.Clear();
            Input.Reset();
            PlayerPrefs.prefs.Clear();
            PlayerPrefs.file = null;
            Resources.assets.Clear();
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Application.internetReachability = NetworkReachability.NotReachable;
        }

        // Awake on every component built so far (active objects, creation order); from now on Awake comes at once.
        public static void LoadScene()
        {
            Engine.building = false;
            foreach (Component c in Engine.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy) Engine.Awake(mb);
            }
        }

        public static void Frame(float step)
        {
            Input.BeginFrame();
            Engine.frame++;
            Time.deltaTime = step * Time.timeScale;
            Engine.time += Time.deltaTime;
            Engine.realtime += step;
            Engine.ApplyDestroy(); // what the host destroyed between frames
            Component[] all = Engine.components.ToArray();
            foreach (Component c in all)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!Live(mb) || mb.started || !mb.awoken) continue;
                mb.started = true;
                MethodInfo m = Engine.FindMethod(mb.GetType(), "Start", false);
                System.Collections.IEnumerator e = m == null ? null : Engine.Call(mb, m, null) as System.Collections.IEnumerator;
                if (e != null) mb.StartCoroutine(e);
            }
            foreach (GameObject go in taps.ToArray())
                if (Tappable(go)) Engine.Deliver(go, "OnMouseDown", null, false, false);
            taps.Clear();
            foreach (Component c in all)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!Live(mb) || !mb.started) continue;
                MethodInfo m = Engine.FindMethod(mb.GetType(), "Update", false);
                if (m != null) Engine.Call(mb, m, null);
            }
            Engine.StepCoroutines();
            Engine.StepInvokes();
            Engine.ApplyDestroy();
        }

        static bool Live(MonoBehaviour mb)
        {
            return mb != null && !mb.destroyed && !mb.gameObject.isAsset && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        // A tap on the object's collider: OnMouseDown to its scripts inside the next frame, before Update.
        // False when it cannot land (inactive object or disabled collider).
        public static bool Tap(GameObject go)
        {
            taps.Add(go);
            return Tappable(go);
        }
        static readonly List<GameObject> taps = new List<GameObject>();
        static bool Tappable(GameObject go)
        {
            Collider col = go.GetComponent<Collider>();
            return !go.destroyed && go.activeInHierarchy && (col == null || col.enabled);
        }

        // PlayerPrefs kept in that file (Unity keeps them on the device): loaded now when it exists, written by PlayerPrefs.Save().
        public static void PrefsFile(string path) { PlayerPrefs.Load(path); }

        public static void HoldKey(KeyCode k) { Input.nextKeys.Add(k); }
        public static void SetTouches(params Touch[] t) { Input.nextTouches = t; }
        public static void SetAxis(string name, float v) { Input.axes[name] = v; }
        public static void SetAcceleration(Vector3 a) { Input.accel = a; }

        public static void RegisterResource(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null) Prefab(go);
            Resources.assets[path] = asset;
        }

        // Takes a hierarchy out of the scene and makes it a prefab asset: not found, never awoken or updated; Instantiate clones it.
        public static GameObject Prefab(GameObject go)
        {
            go.isAsset = true;
            Engine.objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }
    }
}
