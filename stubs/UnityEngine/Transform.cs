// Plain stand-in for the Unity 4 API: Transform (hierarchy and its maths).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform par;
        Vector3 lpos, lscale = Vector3.one;
        Quaternion lrot = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
        public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
        public Vector3 localScale { get { return lscale; } set { lscale = value; } }
        public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return par == null ? lpos : par.TransformPoint(lpos); }
            set { lpos = par == null ? value : par.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return par == null ? lrot : par.rotation * lrot; }
            set { lrot = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return par == null ? lscale : Vector3.Scale(par.lossyScale, lscale); } }

        public Transform parent
        {
            get { return par; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (par != null) par.children.Remove(this);
                par = value;
                if (par != null) par.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = par == null ? Vector3.one : par.lossyScale;
                lscale = new Vector3(ps.x != 0 ? s.x / ps.x : s.x, ps.y != 0 ? s.y / ps.y : s.y, ps.z != 0 ? s.z / ps.z : s.z);
            }
        }
        // Attach without touching the local pose (used when cloning).
        internal void Attach(Transform p) { par = p; p.children.Add(this); }

        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are matched, by exact name, whereas Unity's FindChild also follows
        /// a path of names split by '/'.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (Transform c in children) if (c.name == name) return c;
            return null;
        }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lpos + lrot * Vector3.Scale(lscale, p);
            return par == null ? v : par.TransformPoint(v);
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (par != null) p = par.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lrot) * (p - lpos);
            return new Vector3(v.x / lscale.x, v.y / lscale.y, v.z / lscale.z);
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
    }
}
