// Stand-in for Unity's player loop and scene host (engine not available here); the host's side of the
// stand-in. State other stand-ins read (internal):
//   mouseDown (HashSet<int>): buttons clicked for this frame; keysDown (HashSet<KeyCode>): keys pressed
//   for this frame; both are cleared at the end of each Frame. MousePosition: screen pixels.
//   objects: every GameObject (scene and prefab ones) in creation order; GameObject.live tells the scene ones.
// Frame order: Start (objects new since the last frame), fixed steps (FixedUpdate, Physics2D.Step),
// Update, coroutines, OnFrame, LateUpdate, OnGUI, Destroy, pending LoadScene, input cleared. Messages
// are found by name (private and inherited too) and called on every enabled component of an active,
// live GameObject; an exception is logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        internal static readonly HashSet<int> mouseDown = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        internal static Scene activeScene;
        static string pendingScene;
        static bool inFrame;
        static int holdAwake;
        static double fixedAccumulator;

        /// <summary>Raised by Reset, after every object is gone, so stand-ins can clear their static state.</summary>
        public static event Action OnReset;
        /// <summary>Raised each frame after the coroutines, with Time.deltaTime.</summary>
        public static event Action<float> OnFrame;

        public static Vector3 MousePosition { get; set; }
        /// <summary>Input.GetMouseButtonDown(button) is true during the next frame.</summary>
        public static void ClickMouse(int button) => mouseDown.Add(button);
        /// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        /// <summary>A GameObject outside the scene: no messages, not found; Object.Instantiate makes live copies.
        /// Give it children by parenting them before adding components, so these never wake.</summary>
        public static GameObject CreatePrefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>SceneManager.LoadScene(name) runs build after dropping the old scene. While build runs,
        /// Awake/OnEnable wait (as Unity sets serialized fields first); they run when it returns.</summary>
        public static void RegisterScene(string name, Action build) =>
            scenes[name] = (scenes.TryGetValue(name, out var s) ? s.index : scenes.Count, build);

        /// <summary>Destroys every object (DontDestroyOnLoad and prefabs too), sets time to 0, clears input
        /// and raises OnReset. Registered scenes stay.</summary>
        public static void Reset()
        {
            holdAwake = 0;
            foreach (var go in objects.ToArray())
                if (go.transform.parentField is null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            pendingScene = null;
            activeScene = default;
            Time.timeD = fixedAccumulator = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            mouseDown.Clear();
            keysDown.Clear();
            MousePosition = Vector3.zero;
            OnReset?.Invoke();
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (int i = (int)Math.Ceiling(seconds / deltaTime - 1e-4); i > 0; i--) Frame(deltaTime);
        }

        public static void Frame(float deltaTime = 0.02f)
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                var dt = Time.deltaTime = deltaTime * Time.timeScale;
                Time.timeD += dt;

                foreach (var c in Live())
                    if (c.isOn && !c.started)
                    {
                        c.started = true;
                        if (Call(c, "Start", null, out var r) && r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
                    }

                for (fixedAccumulator += dt; fixedAccumulator >= Time.fixedDeltaTime - 1e-6; fixedAccumulator -= Time.fixedDeltaTime)
                {
                    Time.deltaTime = Time.fixedDeltaTime;
                    Broadcast("FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                }
                Time.deltaTime = dt;

                Broadcast("Update");
                RunCoroutines();
                foreach (var handler in OnFrame?.GetInvocationList() ?? Array.Empty<Delegate>())
                    try { ((Action<float>)handler)(dt); } catch (Exception e) { Debug.LogException(e); }
                Broadcast("LateUpdate");
                Broadcast("OnGUI");

                for (int round = 0; round < 10; round++)
                {
                    var due = pendingDestroys.Where(p => Time.time >= p.at).ToList();
                    if (due.Count == 0) break;
                    foreach (var p in due) pendingDestroys.Remove(p);
                    foreach (var p in due) DestroyNow(p.obj);
                }
                if (pendingScene != null) { var name = pendingScene; pendingScene = null; LoadSceneNow(name); }
            }
            finally
            {
                inFrame = false;
                mouseDown.Clear();
                keysDown.Clear();
            }
        }

        /// <summary>The live, active objects, in creation order (over a snapshot of the list; each is
        /// tested when reached). Object.FindObjectsOfType walks the same.</summary>
        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (var go in objects.ToArray())
                if (go.live && go.activeInHierarchy) yield return go;
        }

        /// <summary>Components of live, active objects, in creation order (a snapshot).</summary>
        static List<Component> Live()
        {
            var list = new List<Component>();
            foreach (var go in LiveObjects()) list.AddRange(go.components);
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (var c in Live())
                if (c.isOn && c.started) Call(c, message, null, out _);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), (MethodInfo method, bool takesArg)> messageCache = new Dictionary<(Type, string), (MethodInfo, bool)>();

        internal static void Call(Object target, string message) => Call(target, message, null, out _);

        /// <summary>Calls the method by name if the target's class (or a base) declares it; false if none does.</summary>
        internal static bool Call(Object target, string message, object arg, out object result)
        {
            result = null;
            var type = target.GetType();
            if (!messageCache.TryGetValue((type, message), out var m))
            {
                for (var t = type; t != null && m.method == null; t = t.BaseType)
                    m.method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
                m.takesArg = m.method != null && m.method.GetParameters().Length == 1;
                messageCache[(type, message)] = m;
            }
            if (m.method == null) return false;
            try { result = m.method.Invoke(target, m.takesArg ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        // ---- activation ----
        /// <summary>Brings Awake/OnEnable/OnDisable of the object and its descendants in line with their state.</summary>
        internal static void Sync(GameObject go)
        {
            foreach (var c in go.components.ToArray()) SyncComponent(c);
            foreach (var child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static void SyncComponent(Component c)
        {
            if (c.destroyed || (holdAwake > 0 && !c.isOn)) return;
            var go = c.gameObject;
            if (!c.awoken && go.live && go.activeInHierarchy && !c.dying) { c.awoken = true; Call(c, "Awake"); }
            bool active = go.live && go.activeInHierarchy;
            bool want = active && c.awoken && !c.dying && !c.destroyed && (!(c is Behaviour b) || b.enabled);
            if (want && !c.isOn) { c.isOn = true; Call(c, "OnEnable"); }
            else if (!want && c.isOn) { c.isOn = false; Call(c, "OnDisable"); }
            if (!active && c is MonoBehaviour mb) StopCoroutines(mb);
        }

        // ---- destroy ----
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.dying) return;
                var tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
                foreach (var g in tree) g.dying = true;
                Sync(go);
                foreach (var c in tree.SelectMany(g => g.components).ToList()) Finish(c);
                foreach (var g in tree) { g.destroyed = true; objects.Remove(g); }
                go.transform.parentField?.children.Remove(go.transform);
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                if (c.dying) return;
                c.dying = true;
                SyncComponent(c);
                Finish(c);
                c.owner.components.Remove(c);
            }
            else
            {
                Call(obj, "OnDisable");
                Call(obj, "OnDestroy");
                obj.destroyed = true;
            }
        }

        static void Finish(Component c)
        {
            if (c.awoken) Call(c, "OnDestroy");
            if (c is MonoBehaviour mb) StopCoroutines(mb);
            c.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.live || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        /// <summary>Stops the owner's coroutines (only the one started with routine, if given).</summary>
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines)
                if (co.owner == (object)owner) co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (!co.done && co.owner == null) co.done = true;
                if (!co.done && co.Ready()) co.Step();
            }
            // One that waits on a coroutine that just ended goes on in the same pass.
            for (bool again = true; again;)
            {
                again = false;
                foreach (var co in coroutines.ToArray())
                    if (!co.done && co.wait == Coroutine.Wait.Routine && co.waitFor.done) { co.Step(); again = true; }
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---- scenes ----
        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it was not registered (EngineHost.RegisterScene)."); return; }
            if (inFrame) pendingScene = name; else LoadSceneNow(name);
        }

        static void LoadSceneNow(string name)
        {
            foreach (var go in objects.ToArray())
                if (go.transform.parentField is null && !go.dontDestroyOnLoad && !go.prefab) DestroyNow(go);
            var scene = scenes[name];
            activeScene = new Scene(name, scene.index);
            holdAwake++;
            try { scene.build(); }
            finally { holdAwake--; }
            foreach (var go in objects.ToArray())
                if (go.transform.parentField is null && !go.destroyed) Sync(go);
        }
    }
}
