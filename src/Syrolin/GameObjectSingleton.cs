using UnityEngine;

namespace Syrolin
{
    /// <summary>
    /// Can be used to create a singleton of a GameObject
    /// </summary>
    /// <typeparam name="T">Type of the Singleton GameObject</typeparam>
    public class GameObjectSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance = null;

        /// <summary>
        /// Get the singleton of the GameObject
        /// </summary>
        public static T Instance
        {
            get { return GetInstance(); }
        }

        protected virtual bool dontDestroyOnLoad => true;

        private static T GetInstance()
        {
            // Equals(null) also catches a destroyed Unity object whose C# reference is still set.
            if (instance != null && !instance.Equals( null))
            {
                return instance;
            }

            // An existing scene instance is preferred. A new GameObject is created only when none
            // is found.
            instance = FindObjectOfType(typeof(T)) as T;

            if (instance != null && !instance.Equals( null))
                return instance;

            var obj = new GameObject("[" + typeof(T).Name + "] (Singleton)");
            instance = obj.AddComponent(typeof(T)) as T;

            setupInstanceAsSingleton();

            return instance;
        }

        private static void setupInstanceAsSingleton()
        {
            instance.transform.parent = null; //  move to root as we don't want to create an singleton as child of a DontDestroyOnLoad gameobject       

            if ((instance as GameObjectSingleton<T>).dontDestroyOnLoad)
            {
                DontDestroyOnLoad(instance.gameObject);
            }
        }

        /// <summary>
        /// The first enabled instance claims the singleton. Any later one destroys its whole
        /// GameObject.
        /// </summary>
        protected virtual void OnEnable()
        {
            if (instance == null)
            {
                instance = this.GetComponent<T>();
                setupInstanceAsSingleton();
            }
            else if (this != instance)
            {
                Destroy(this.gameObject);
                return;
            }
        }

        /// <summary>
        /// Clearing the instance on disable means the next Instance access searches the scene again
        /// or creates a new object.
        /// </summary>
        protected virtual void OnDisable()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        protected virtual void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
