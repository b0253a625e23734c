// Plain stand-in for the Unity 4 API: Animation (clips with a length that play out in time), AnimationCurve, Keyframe.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1;
        public float time;
        public bool enabled;
        public float length { get { return clip != null ? clip.length : 0; } }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip });
        }
        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public bool Play() { return states.Count > 0 && Play(states[0].name); }
        public bool Play(string animation)
        {
            AnimationState st = this[animation];
            if (st == null) return false;
            foreach (AnimationState s in states) s.enabled = false;
            st.enabled = true;
            st.time = st.speed < 0 ? st.length : 0;
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
        public bool isPlaying { get { return states.Exists(s => s.enabled); } }

        // Advanced by the engine each frame (WrapMode.Once: a clip stops at its end).
        internal void Tick(float dt)
        {
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (s.time >= s.length || s.time < 0) s.enabled = false;
            }
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> k = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys) { k.AddRange(keys); k.Sort((a, b) => a.time.CompareTo(b.time)); }
        public AnimationCurve() { }

        public Keyframe[] keys { get { return k.ToArray(); } set { k = new List<Keyframe>(value); } }
        public int length { get { return k.Count; } }
        public Keyframe this[int index] { get { return k[index]; } }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float t = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, t), new Keyframe(timeEnd, valueEnd, t, 0));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        // Adds the key (not over an existing time) and gives it smooth tangents, as Unity's AddKey does.
        public int AddKey(Keyframe key)
        {
            if (k.Exists(x => x.time == key.time)) return -1;
            int i = 0;
            while (i < k.Count && k[i].time < key.time) i++;
            k.Insert(i, key);
            if (k.Count > 1)
            {
                float m;
                if (i == 0) m = (k[1].value - k[0].value) / (k[1].time - k[0].time);
                else if (i == k.Count - 1) m = (k[i].value - k[i - 1].value) / (k[i].time - k[i - 1].time);
                else m = 0.5f * (k[i].value - k[i - 1].value) / (k[i].time - k[i - 1].time)
                       + 0.5f * (k[i + 1].value - k[i].value) / (k[i + 1].time - k[i].time);
                k[i] = new Keyframe(key.time, key.value, m, m);
            }
            return i;
        }
        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

        // Hermite between neighbouring keys; clamped before the first and after the last key.
        public float Evaluate(float time)
        {
            if (k.Count == 0) return 0;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Count - 1].time) return k[k.Count - 1].value;
            int i = 1;
            while (k[i].time < time) i++;
            Keyframe a = k[i - 1], b = k[i];
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                 + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}
