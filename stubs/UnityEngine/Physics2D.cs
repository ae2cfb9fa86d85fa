// Stand-in for Unity's Physics2D (engine not available here): queries and contacts over the live
// circle colliders. Queries skip layer "Ignore Raycast" (2) unless a mask names it. Contacts need a
// Rigidbody2D on at least one side; a pair that starts to touch raises OnCollisionEnter2D (or
// OnTriggerEnter2D when either is a trigger) on both objects, once until they part again.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static Physics2D()
        {
            EngineHost.OnReset += () => { colliders.Clear(); ignored.Clear(); touching.Clear(); };
        }

        internal static void Register(Collider2D c) { if (!colliders.Contains(c)) colliders.Add(c); }
        internal static void Unregister(Collider2D c) { colliders.Remove(c); }

        static IEnumerable<Collider2D> Live(int layerMask) =>
            colliders.Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) =>
            a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) ignored.Add(Pair(collider1, collider2)); else ignored.Remove(Pair(collider1, collider2));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Live(layerMask).Where(c => c.OverlapsCircle(point, radius)).ToArray();

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) =>
            OverlapCircleAll(point, 0, layerMask).FirstOrDefault();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            CircleCastAll(origin, 0, direction, distance, layerMask).FirstOrDefault();

        /// <summary>
        /// Sweeps a circle from origin along direction; a zero direction tests the circle where it is.
        /// Hits are ordered by distance; colliders the circle starts in are hit at distance 0.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Live(layerMask))
            {
                var r = c.WorldRadius + radius;
                var toCenter = c.WorldCenter - origin;
                float t;
                if (toCenter.sqrMagnitude <= r * r) t = 0;
                else
                {
                    if (dir == Vector2.zero) continue;
                    var along = Vector2.Dot(toCenter, dir);
                    var disc = along * along - (toCenter.sqrMagnitude - r * r);
                    if (along < 0 || disc < 0) continue;
                    t = along - (float)Math.Sqrt(disc);
                    if (t > distance) continue;
                }
                var centre = origin + dir * t;
                var normal = (centre - c.WorldCenter).normalized;
                hits.Add(new RaycastHit2D { collider = c, distance = t, normal = normal, point = t == 0 && radius == 0 ? origin : c.WorldCenter + normal * c.WorldRadius });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>One fixed step: moves the bodies, then reports the pairs that came to touch.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                if (body.velocity != Vector2.zero)
                    body.transform.position += (Vector3)(body.velocity * dt);

            var live = Live(-1).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    var ra = a.attachedRigidbody;
                    var rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    var pair = Pair(a, b);
                    if (ignored.Contains(pair) || !a.OverlapsCircle(b.WorldCenter, b.WorldRadius)) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) entered.Add(pair);
                }
            touching = now;

            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                    continue;
                }
                var va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector2.zero;
                var vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector2.zero;
                a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a, relativeVelocity = vb - va }, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b, relativeVelocity = va - vb }, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
