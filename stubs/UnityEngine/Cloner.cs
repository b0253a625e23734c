// Plain stand-in for the Unity 4 API: what Object.Instantiate does to a GameObject hierarchy (copy, remap references).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Dictionary<Object, Object> Clone(GameObject root)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> sources = new List<Component>();
            GameObject clone = CloneTree(root, null, map, sources);
            clone.objName = root.objName + " (Clone)";
            clone.transform.localPosition = root.transform.position;
            clone.transform.localRotation = root.transform.rotation;
            foreach (Component src in sources)
            {
                Component dst = (Component)map[src];
                for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
                    if (t != typeof(MonoBehaviour)) CopyFields(src, dst, t, map, 0);
            }
            if (!Engine.building) Engine.AwakeTree(clone);
            return map;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject dst = new GameObject(src.objName);
            dst.SetActive(src.activeSelf);
            map[src] = dst;
            map[src.transform] = dst.transform;
            if (parent != null) dst.transform.Attach(parent);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = dst;
                dst.components.Add(n);
                Engine.components.Add(n);
                map[c] = n;
                sources.Add(c);
            }
            foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, dst.transform, map, sources);
            return dst;
        }

        static void CopyFields(object src, object dst, Type t, Dictionary<Object, Object> map, int depth)
        {
            // Copies every instance field, private ones too, skipping only [NonSerialized];
            // Unity's Instantiate copies just serialized fields, so a private field without
            // [SerializeField] comes back at its default there.
            foreach (FieldInfo f in t.GetFields(Flags))
                if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(dst, Copy(f.GetValue(src), map, depth));
        }

        // References into the cloned hierarchy go to the copies; arrays, lists and [Serializable] classes are copied.
        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) n.Add(Copy(x, map, depth + 1));
                return n;
            }
            if (depth < 7 && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t))
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType) CopyFields(v, n, b, map, depth + 1);
                return n;
            }
            // Any other reference, such as a Dictionary, is shared with the source here, while
            // Unity, which does not serialize such types, leaves the new script's own value.
            return v;
        }
    }
}
