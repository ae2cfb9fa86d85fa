// Stand-in for Unity's ScriptableObject (engine not available here): a data object outside the scene.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        /// <summary>Makes the object and calls its Awake and OnEnable.</summary>
        public static ScriptableObject CreateInstance(Type type) => CreateInstance(type, null);

        /// <summary>For asset loading (Resources): fill sets the fields before Awake, as Unity loads assets.</summary>
        internal static ScriptableObject CreateInstance(Type type, Action<ScriptableObject> fill)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            fill?.Invoke(so);
            EngineHost.Call(so, "Awake");
            EngineHost.Call(so, "OnEnable");
            return so;
        }
    }
}
