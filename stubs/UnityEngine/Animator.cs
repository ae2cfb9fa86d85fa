// Stand-in for Unity's Animator (engine not available here): no state machine, parameters are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Bools and triggers are stored by name hash. Nothing consumes a trigger, so it stays set until
    /// Rebind (which returns every parameter to its default).
    /// </summary>
    public class Animator : Behaviour
    {
        // Components are made with their constructor (AddComponent, Instantiate), so this is always set.
        [NonSerialized] readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out var v) && v;
        public void SetTrigger(string name) => SetBool(StringToHash(name), true);
        public void SetTrigger(int id) => SetBool(id, true);
        public void Rebind() => bools.Clear();
    }
}
