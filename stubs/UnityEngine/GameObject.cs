// Stand-in for Unity's GameObject (engine not available here): components, activation, hierarchy lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, prefab, dontDestroyOnLoad, dying;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(typeof(Transform), name) { }
        public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }

        internal GameObject(Type transformType, string name)
        {
            this.name = name;
            transform = (Transform)Activator.CreateInstance(transformType, true);
            transform.gameObject = this;
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parentField is null || transform.parentField.gameObject.activeInHierarchy);
        /// <summary>In the scene: not destroyed (or being destroyed) and not part of a prefab.</summary>
        internal bool live => !destroyed && !dying && !transform.root.gameObject.prefab;

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            EngineHost.Sync(this);
        }

        /// <summary>
        /// A tag that was never defined just gives false here, unlike Unity, which reports an error
        /// for a tag not defined in the project.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                // A RectTransform replaces the plain Transform, as in Unity.
                if (transform.GetType() != type) transform = transform.ReplaceWith((Transform)Activator.CreateInstance(type, true));
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            EngineHost.SyncComponent(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => InChildren(includeInactive).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren(includeInactive).OfType<T>().ToArray();
        public T GetComponentInParent<T>(bool includeInactive = false) => InParents(includeInactive).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => InParents(includeInactive).OfType<T>().ToArray();

        /// <summary>Components of this object and its descendants, depth first; inactive ones only when asked.</summary>
        IEnumerable<Component> InChildren(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in components.ToArray()) if (!c.destroyed) yield return c;
            foreach (var child in transform.children.ToArray())
                foreach (var c in child.gameObject.InChildren(includeInactive)) yield return c;
        }

        IEnumerable<Component> InParents(bool includeInactive)
        {
            for (var t = transform; t is not null; t = t.parentField)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components.ToArray()) if (!c.destroyed) yield return c;
        }

        /// <summary>Calls the method on every component of this object that declares it (private too).</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            // Every component gets the message here, even on an inactive object, unlike Unity,
            // which sends no messages to inactive objects.
            foreach (var c in components.ToArray())
                if (!c.destroyed && EngineHost.Call(c, methodName, value, out _)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
