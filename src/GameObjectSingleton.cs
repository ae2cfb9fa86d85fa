using UnityEngine;

/// <summary>
/// Inherit from this base class to create a singleton.
/// e.g. public class MyClassName : GameObjectSingleton<MyClassName> {}
/// </summary>
public class GameObjectSingleton<T> : MonoBehaviour where T : MonoBehaviour {
    /// <summary>
    /// Cached instance; cleared in OnDisable and OnDestroy so a disabled or destroyed component is
    /// never handed out.
    /// </summary>
    private static T instance;

    /// <summary>
    /// Access singleton instance through this propriety.
    /// </summary>
    public static T Instance {
        get {
            return GetInstance();
        }
    }

    protected virtual bool dontDestroyOnLoad {
        get {
            return true;
        }
    }

    private static T GetInstance() {
        // Instance is valid.
        if (instance != null && !instance.Equals(null)) {
            return instance;
        }
        // Prefer an instance already placed in the scene before creating a new one.
        instance = FindObjectOfType<T>();
        if (instance != null && !instance.Equals(null)) {
            return instance;
        }

        // couldn't find instance in the scene so create a new one.
        var singleton = new GameObject("[" + typeof(T).Name + "] (Singleton)");
        instance = singleton.AddComponent<T>();

        // If Singleton should not be destroyed, don't allow singleton to be destroyed on scene changes.
        setupInstanceAsSingleton();

        return instance;
    }

    private static void setupInstanceAsSingleton() {
        // Subclasses can override dontDestroyOnLoad to keep the singleton bound to its scene.
        if ((instance as GameObjectSingleton<T>).dontDestroyOnLoad) {
            // DontDestroyOnLoad only works on root objects, so the object is detached from any
            // parent first.
            instance.transform.SetParent(null);
            DontDestroyOnLoad(instance.gameObject);
        }
    }

    protected virtual void OnEnable() {
        // If instance is null, reinitialize and do not allow the singleton to destroyed on most scene changes.
        if (instance == null) {
            instance = GetComponent<T>();

            // Ensure the object is not destroyed on scene changes.
            setupInstanceAsSingleton();
        }
        else if (this != instance) { 
            // Only the duplicate component is destroyed, not its GameObject, so other components
            // on that object survive.
            Destroy(this);
        }
    }

    protected virtual void OnDisable() {
        if (instance == this) {
            instance = null;
        }
    }

    protected virtual void OnDestroy() {
        if (instance == this) {
            instance = null;
        }
    }
}
