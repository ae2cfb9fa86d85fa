// Stand-in for Unity's Renderer and SpriteRenderer (engine not available here): nothing is drawn, values are kept.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
