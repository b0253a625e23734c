// Plain stand-in for the Unity 4 API: GameObject, Component, Behaviour (components, activity, messages, shortcuts).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool self = true;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            objName = name;
            Engine.objects.Add(this);
            tr = (Transform)AddComponent(typeof(Transform));
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } }
        public void SetActive(bool value)
        {
            // Turning an object on only wakes its scripts, and turning it off does nothing more;
            // Unity also sends OnEnable and OnDisable.
            self = value;
            if (value && !Engine.building && !isAsset) Engine.AwakeTree(this);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !Engine.building && !isAsset && activeInHierarchy) Engine.Awake(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public void BroadcastMessage(string methodName, object value) { Engine.Broadcast(this, methodName, value, true); }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's Find also reads a name containing '/' as a path
            // through the hierarchy.
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.objName == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public void BroadcastMessage(string methodName) { Engine.Broadcast(go, methodName, null, false); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting it only flips the flag here; Unity sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }
}
