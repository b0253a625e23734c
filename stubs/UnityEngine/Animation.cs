// Plain stand-in for the Unity 4 API: Animation (named clips with a length; nothing is moved), AnimationCurve, Keyframe.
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
        internal string name;
        internal AnimationClip clip;
        public float speed = 1;
        public float length { get { return clip.length; } }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip }); }
        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
        /// <summary>
        /// Only reports whether a clip of that name was added. Unity's Play also starts that clip;
        /// here no state, time or transform changes.
        /// </summary>
        public bool Play(string animation) { return this[animation] != null; }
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
            float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                 + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}
