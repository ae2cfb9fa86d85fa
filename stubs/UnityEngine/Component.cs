// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine not available here). The engine's
// messages (Awake, Start, Update, ...) are called by EngineHost, by name, on any component declaring them.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        // Engine bookkeeping: Awake called, Start called, OnEnable called last (not OnDisable), being destroyed.
        internal bool awoken, started, isOn, dying;

        internal GameObject owner;

        /// <summary>Throws once the component is destroyed, as the engine does.</summary>
        public GameObject gameObject { get => destroyed ? throw new MissingReferenceException("The " + GetType().Name + " has been destroyed but you are still trying to access it.") : owner; internal set => owner = value; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
    }

    public class MissingReferenceException : System.Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;

        /// <summary>Setting it calls OnEnable/OnDisable when the object is active in the scene.</summary>
        public bool enabled
        {
            get => enabledField;
            set { if (enabledField == value) return; enabledField = value; EngineHost.SyncComponent(this); }
        }

        public bool isActiveAndEnabled => isOn;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield; EngineHost resumes it each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() => EngineHost.StopCoroutines(this);
    }
}
