// Stand-in for Unity's UnityEvent and UnityAction (engine not available here): runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners are not serialized, so an instantiated copy starts without the original's runtime
    /// listeners, as in Unity. Invoke calls a snapshot, so listeners may add or remove during it.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] List<Delegate> calls;

        List<Delegate> Calls => calls ?? (calls = new List<Delegate>());

        protected void Add(Delegate d) => Calls.Add(d);
        protected void Remove(Delegate d) { int i = Calls.LastIndexOf(d); if (i >= 0) Calls.RemoveAt(i); }
        protected Delegate[] Snapshot() => Calls.ToArray();
        public void RemoveAllListeners() => Calls.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() { foreach (UnityAction d in Snapshot()) d(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> d in Snapshot()) d(arg0); }
    }
}
