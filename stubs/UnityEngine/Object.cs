// Plain stand-in for the Unity 4 API: Object (fake null, Instantiate, Destroy, FindObjectOfType).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal string objName = "";
        internal bool destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null ? c.gameObject.objName : objName; }
            set { Component c = this as Component; if (c != null) c.gameObject.objName = value; else objName = value; }
        }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // A GameObject, or a component (its GameObject is cloned and the clone's component returned).
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original as GameObject ?? ((Component)original).gameObject)[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            Transform t = ((Component)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        // At the end of the frame; the game only destroys GameObjects.
        public static void Destroy(Object obj) { Engine.destroyQueue.Add((GameObject)obj); }

        /// <summary>
        /// Unity does not promise which match it returns; this stub returns the first one found, in
        /// Engine.objects order, with a GameObject ahead of its own components.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }
}
