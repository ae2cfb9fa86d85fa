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

        // A collider is in the list from its OnEnable to its OnDisable (EngineHost calls OnDisable before
        // it is destroyed), that is while it is enabled on a live, active object.
        static Collider2D[] Live(int layerMask) =>
            colliders.Where(c => (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) =>
            a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) ignored.Add(Pair(collider1, collider2)); else ignored.Remove(Pair(collider1, collider2));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Live(layerMask).Where(c => c.OverlapsCircle(point, radius)).ToArray();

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
                Vector2 cc = c.WorldCenter;
                float cr = c.WorldRadius;
                var r = cr + radius;
                var toCenter = cc - origin;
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
                var normal = (centre - cc).normalized;
                hits.Add(new RaycastHit2D { collider = c, distance = t, normal = normal, point = t == 0 && radius == 0 ? origin : cc + normal * cr });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>One fixed step: moves the bodies, then reports the pairs that came to touch.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                if (body.velocity != Vector2.zero)
                    body.transform.position += (Vector3)(body.velocity * dt);

            // Nothing moves or changes while the pairs are tested: each collider's body and circle once.
            var live = colliders.Select(c => (collider: c, body: c.attachedRigidbody, centre: c.WorldCenter, radius: c.WorldRadius)).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    var (a, ra, ca, sa) = live[i];
                    var (b, rb, cb, sb) = live[j];
                    if ((ra == null && rb == null) || ra == rb) continue;
                    var pair = Pair(a, b);
                    if (ignored.Contains(pair) || !((ca - cb).sqrMagnitude <= (sa + sb) * (sa + sb))) continue;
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
                a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a }, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b }, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
