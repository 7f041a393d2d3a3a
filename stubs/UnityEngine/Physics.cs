// Stands in for the Unity engine: colliders and box/ray casts against axis-aligned boxes; no simulation.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = transform.position; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale, c = transform.position + center;
            var half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2f;
            min = c - half; max = c + half;
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2f, radius = 0.5f;
        /// <summary>
        /// The controller is treated as an axis-aligned box, radius by half height around its
        /// center, with scale ignored, unlike Unity, whose CharacterController is a capsule.
        /// </summary>
        internal override void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + center, half = new Vector3(radius, height / 2f, radius);
            min = c - half; max = c + half;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// The force is added to velocity at once, unlike Unity, where AddForce in its default
        /// ForceMode.Force acts over the next physics step and is divided by mass.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // Sweeps the axis-aligned box (orientation ignored); a box already overlapping at the start is hit at distance 0.
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (GameObject go in UnityHost.objects)
            {
                if (!go.activeInHierarchy || go.destroyed) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled || c.destroyed) continue;
                    col.Box(out Vector3 min, out Vector3 max);
                    float t = Enter(center, d, min - halfExtents, max + halfExtents);
                    if (t <= maxDistance && t < best)
                    {
                        best = t;
                        hitInfo = new RaycastHit { collider = col };
                    }
                }
            }
            return hitInfo.collider != null;
        }

        // Distance along d at which point p enters the box, or +infinity.
        static float Enter(Vector3 p, Vector3 d, Vector3 min, Vector3 max)
        {
            float tMin = 0f, tMax = float.PositiveInfinity;
            float[] ps = { p.x, p.y, p.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (ps[i] <= mins[i] || ps[i] >= maxs[i]) return float.PositiveInfinity;
                    continue;
                }
                float a = (mins[i] - ps[i]) / ds[i], b = (maxs[i] - ps[i]) / ds[i];
                if (a > b) { float s = a; a = b; b = s; }
                tMin = Math.Max(tMin, a);
                tMax = Math.Min(tMax, b);
                if (tMin >= tMax) return float.PositiveInfinity;
            }
            return tMin;
        }
    }
}
