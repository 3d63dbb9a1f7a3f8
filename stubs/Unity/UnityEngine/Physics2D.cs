// Stand-in for Unity's 2D physics queries (UnityEngine.Physics2D): rays and boxes cast against the
// active BoxCollider2D objects, as axis-aligned boxes, filtered by layer mask. No simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        internal virtual Vector2 HalfSize => Vector2.zero;

        /// <summary>
        /// Ignores the transform's rotation, so the box always stays axis-aligned, while Unity's
        /// BoxCollider2D turns with its Transform.
        /// </summary>
        internal (Vector2 min, Vector2 max) Box
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 c = transform.TransformPoint(offset);
                Vector2 h = new Vector2(Math.Abs(HalfSize.x * s.x), Math.Abs(HalfSize.y * s.y));
                return (c - h, c + h);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize => size / 2;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Transform transform;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;
        public const int AllLayers = ~0;

        static IEnumerable<Collider2D> Colliders(int mask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);

        // Entry distance of the ray into the box, or -1 (slab method).
        static float Enter(Vector2 o, Vector2 d, Vector2 min, Vector2 max, float maxDistance)
        {
            float t0 = 0, t1 = maxDistance;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = i == 0 ? min.x : min.y, hi = i == 0 ? max.x : max.y;
                if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return -1; continue; }
                float a = (lo - oi) / di, b = (hi - oi) / di;
                if (a > b) (a, b) = (b, a);
                t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
                if (t0 > t1) return -1;
            }
            return t0;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            BoxCastAll(origin, Vector2.zero, 0, direction, distance, layerMask).FirstOrDefault();

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask) =>
            BoxCastAll(origin, size, angle, direction, distance, layerMask).FirstOrDefault();

        /// <summary>
        /// The angle argument is ignored here, unlike Unity, which rotates the cast box by it. Each
        /// hit's normal is simply the reversed cast direction rather than the surface normal Unity
        /// reports. An infinite distance is cut to 1e6.
        /// </summary>
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            if (float.IsInfinity(distance)) distance = 1e6f;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                // The cast box against a collider is a ray against the collider grown by half the box.
                var (min, max) = c.Box;
                Vector2 h = new Vector2(Math.Abs(size.x) / 2, Math.Abs(size.y) / 2);
                float t = Enter(origin, d, min - h, max + h, d == Vector2.zero ? 0 : distance);
                if (t < 0) continue;
                Vector2 p = origin + d * t;
                hits.Add(new RaycastHit2D
                {
                    collider = c,
                    distance = t,
                    fraction = distance > 0 ? t / distance : 0,
                    point = new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y)),
                    normal = -d
                });
            }
            return hits.OrderBy(x => x.distance).ToArray();
        }
    }
}
