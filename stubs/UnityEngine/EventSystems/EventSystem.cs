// Stand-in for Unity's EventSystem, event data and pointer handler interfaces (engine not available here).
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    /// <summary>Messages are protected virtual here so that subclasses override rather than hide them.</summary>
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        readonly EventSystem eventSystem;
        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
        public GameObject selectedObject
        {
            get => eventSystem != null ? eventSystem.currentSelectedGameObject : null;
            set { if (eventSystem != null) eventSystem.SetSelectedGameObject(value); }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button;
        public Vector2 position;
        public GameObject pointerPress;
    }

    /// <summary>
    /// No raycasting here: IsPointerOverGameObject answers pointerOverGameObject, which the host sets
    /// (false by default) to say the pointer is over UI.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public bool pointerOverGameObject;
        public GameObject currentSelectedGameObject { get; private set; }

        protected override void OnEnable() { current = this; }
        protected override void OnDisable() { if (current == this) current = null; }

        public bool IsPointerOverGameObject() => pointerOverGameObject;
        public bool IsPointerOverGameObject(int pointerId) => pointerOverGameObject;
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}
