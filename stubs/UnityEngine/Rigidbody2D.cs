// Stand-in for Unity's Rigidbody2D, Collision2D and RaycastHit2D (engine not available here). A body
// has no gravity, mass or collision response: each fixed step Physics2D moves it by its velocity.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collision2D
    {
        /// <summary>The other object's collider.</summary>
        public Collider2D collider { get; internal set; }
        /// <summary>This object's collider.</summary>
        public Collider2D otherCollider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
    }
}
