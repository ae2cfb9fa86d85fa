// Stand-in for Unity's Collider2D and CircleCollider2D (engine not available here). Only circles;
// a collider takes part in physics while it is enabled on an active object.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal abstract Vector2 WorldCenter { get; }
        internal abstract float WorldRadius { get; }
        internal bool OverlapsCircle(Vector2 center, float radius) =>
            (WorldCenter - center).sqrMagnitude <= (WorldRadius + radius) * (WorldRadius + radius);

        private void OnEnable() { Physics2D.Register(this); }
        private void OnDisable() { Physics2D.Unregister(this); }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 WorldCenter
        {
            get { var s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
        }

        internal override float WorldRadius
        {
            get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
        }
    }
}
