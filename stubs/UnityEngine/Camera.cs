// Plain stand-in for the Unity 4 API: Camera (projection), Screen, Ray, RaycastHit, Collider (a box around its transform).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed here, so every ray starts at this distance; Unity's Camera has a settable
        /// nearClipPlane instead.
        /// </summary>
        const float NearClipPlane = 0.3f; // Unity's default
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        // Half extents of the view at distance z (camera space, +z forward).
        Vector2 Half(float z)
        {
            float h = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector2(h * Screen.width / Screen.height, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Transform t = transform;
            Vector3 l = Quaternion.Inverse(t.rotation) * (p - t.position);
            Vector2 h = Half(l.z);
            return new Vector3(0.5f + l.x / (2 * h.x), 0.5f + l.y / (2 * h.y), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = Half(v.z);
            Transform t = transform;
            return t.position + t.rotation * new Vector3((v.x - 0.5f) * 2 * h.x, (v.y - 0.5f) * 2 * h.y, v.z);
        }
        // From the near plane: along the view for an orthographic camera, else away from the eye.
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 o = ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, NearClipPlane));
            return new Ray(o, orthographic ? transform.rotation * Vector3.forward : o - transform.position);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480 pixels and 160 dpi in this stub; Unity reports the real screen.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
        public static float dpi { get { return 160; } }
        public static int sleepTimeout { get; set; }
    }

    public struct Ray
    {
        internal Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit { }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;

        // The ray against the collider's box (centred, `size`) in the transform's local space.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            // hitInfo stays empty even on a hit; Unity fills in its point, normal, distance and
            // collider.
            hitInfo = default(RaycastHit);
            if (!enabled || !gameObject.activeInHierarchy) return false;
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float tmin = 0, tmax = distance;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (Math.Abs(os[i]) > hs[i]) return false; continue; }
                float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(a, b));
                tmax = Math.Min(tmax, Math.Max(a, b));
                if (tmin > tmax) return false;
            }
            return true;
        }
    }
}
