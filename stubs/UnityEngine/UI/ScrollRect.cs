// Stand-in for Unity UI's ScrollRect (engine not available here): no layout, so the normalized positions
// are kept as set.
namespace UnityEngine.UI
{
    public class ScrollRect : EventSystems.UIBehaviour
    {
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition;

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
    }
}
