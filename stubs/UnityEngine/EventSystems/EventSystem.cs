// Stand-in for Unity's EventSystem, event data and pointer handler interfaces (engine not available here).
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { }

    /// <summary>Messages are protected virtual here so that subclasses override rather than hide them.</summary>
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    /// <summary>
    /// No raycasting here: IsPointerOverGameObject answers pointerOverGameObject, which the host sets
    /// (false by default) to say the pointer is over UI.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public bool pointerOverGameObject;

        protected override void OnEnable() { current = this; }
        protected override void OnDisable() { if (current == this) current = null; }

        public bool IsPointerOverGameObject() => pointerOverGameObject;
    }
}
