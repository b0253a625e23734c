// Plain stand-in for the Unity 4 API: the engine's inner state (objects, Awake, messages, coroutines, invokes, destroy).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation { internal MonoBehaviour owner; internal string method; internal double at; internal float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Exception> exceptions = new List<Exception>();
        internal static bool building = true;
        internal static double time, realtime;
        internal static int frame;
        const double Eps = 1e-6;

        static readonly Dictionary<Tuple<Type, string, bool>, MethodInfo> methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // A script method by name, any access level, declared on the script class or a base class below MonoBehaviour.
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            Tuple<Type, string, bool> key = Tuple.Create(type, name, withArg);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length == (withArg ? 1 : 0)) { found = m; break; }
            return methods[key] = found;
        }

        internal static object Call(object target, MethodInfo m, object arg)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            exceptions.Add(e);
            string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + at);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            MethodInfo m = FindMethod(mb.GetType(), "Awake", false);
            if (m != null) Call(mb, m, null);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Awake((MonoBehaviour)c);
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        // BroadcastMessage: every script on the (active) object and on its active children.
        internal static void Broadcast(GameObject go, string name, object value, bool hasValue)
        {
            if (!Deliver(go, name, value, hasValue, true)) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
        }

        internal static bool Deliver(GameObject go, string name, object value, bool hasValue, bool broadcast)
        {
            if (go.destroyed || !go.activeInHierarchy) return false;
            bool got = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), name, hasValue);
                if (m == null) continue;
                got = true;
                Call(mb, m, value);
            }
            if (broadcast)
                foreach (Transform child in go.transform.children.ToArray())
                    got |= Deliver(child.gameObject, name, value, hasValue, true);
            return got;
        }

        internal static void Step(Coroutine c)
        {
            c.lastFrame = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more)
            {
                c.done = true; // a coroutine waiting for this one goes on at once
                foreach (Coroutine co in coroutines.ToArray()) if (co.wait == c && !co.done) Step(co);
                return;
            }
            c.wait = c.routine.Current;
            WaitForSeconds w = c.wait as WaitForSeconds;
            if (w != null) c.resumeAt = time + w.seconds;
        }

        internal static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (Object.IsNull(c.owner)) { c.done = true; continue; }
                // A coroutine whose object is inactive only pauses here and goes on once the
                // object is active again; Unity stops all coroutines of an object when it is
                // deactivated.
                if (c.lastFrame == frame || !c.owner.gameObject.activeInHierarchy) continue;
                Coroutine inner = c.wait as Coroutine;
                if (c.wait is WaitForSeconds ? time + Eps >= c.resumeAt : inner == null || inner.done) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StepInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (Object.IsNull(inv.owner)) { invokes.Remove(inv); continue; }
                if (time + Eps < inv.at) continue;
                inv.at += inv.rate;
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, false);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.owner, m, null);
            }
        }

        internal static void ApplyDestroy()
        {
            foreach (GameObject go in destroyQueue.ToArray()) Kill(go);
            destroyQueue.Clear();
        }

        // The object, its components and its children go.
        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            // No OnDisable or OnDestroy reaches the scripts here, whereas Unity calls OnDestroy on
            // each destroyed script that has been awoken.
            foreach (Component c in go.components) { c.destroyed = true; components.Remove(c); }
            Transform p = go.transform.parent;
            if (p != null) p.children.Remove(go.transform);
            objects.Remove(go);
            go.destroyed = true;
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true; // forgotten objects compare equal to null
            foreach (Component c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); exceptions.Clear();
            building = true; time = 0; realtime = 0; frame = 0;
        }
    }
}
