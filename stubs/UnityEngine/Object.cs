// Stand-in for Unity's Object (engine not available here): fake null, Instantiate, Destroy, Find.
// Instantiate copies every instance field of every component (private and inherited ones too) but
// [NonSerialized] and delegate (event) fields, which keep what the constructor gave, as in Unity;
// references into the copied hierarchy point at the copies, others stay. Arrays, lists, structs and
// [Serializable] classes are copied; other class references are shared. The copy is live even when
// the original is a prefab (EngineHost.CreatePrefab): Awake/OnEnable at once, Start on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        /// <summary>
        /// IDs here count up from 1 for every object, whereas Unity gives objects created at
        /// runtime negative IDs.
        /// </summary>
        readonly int instanceId = ++nextId;
        string objectName;
        internal bool destroyed;

        /// <summary>
        /// The name of a destroyed object can still be read here, unlike Unity, which throws a
        /// MissingReferenceException when it is read.
        /// </summary>
        public virtual string name { get => objectName; set => objectName = value; }
        public int GetInstanceID() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // ---- Destroy ----
        public static void Destroy(Object obj, float t = 0f) { if (!ReferenceEquals(obj, null)) EngineHost.pendingDestroys.Add((obj, Time.time + t)); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its whole root hierarchy here, unlike Unity, which keeps only
            // root objects alive across loads and warns when it is given a child.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // ---- Find (live objects on active GameObjects; disabled components count) ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => FindAll(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) => FindAll(type).ToArray();

        static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in EngineHost.LiveObjects())
            {
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, position, rotation);

        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(object from, object to)>();
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                void Fill(Object copy)
                {
                    map[original] = copy;
                    CopyFields(original, copy, map);
                    copy.name = original.name + "(Clone)";
                }
                if (original is ScriptableObject) return ScriptableObject.CreateInstance(original.GetType(), Fill);
                var plain = (Object)Activator.CreateInstance(original.GetType(), true);
                Fill(plain);
                return plain;
            }
            var root = CloneTree(srcGo, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            root.name = srcGo.name + "(Clone)";
            var t = root.transform;
            if (parent == null) { t.localPosition = srcGo.transform.position; t.localRotation = srcGo.transform.rotation; }
            if (parent != null) t.SetParentQuiet(parent, false);
            if (position != null) { t.position = position.Value; t.rotation = rotation.Value; }
            EngineHost.Sync(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(object, object)> pairs)
        {
            var go = new GameObject(src.transform.GetType(), src.name) { layer = src.layer, tag = src.tag };
            go.activeSelfField = src.activeSelf;
            map[src] = go;
            var t = go.transform;
            map[src.transform] = t;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            pairs.Add((src.transform, t));
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map, pairs).transform;
                cc.parentField = t;
                t.children.Add(cc);
            }
            return go;
        }

        // Engine bookkeeping (Object, Component and Transform fields) is not copied.
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum) return v;
            if (type.IsValueType)
            {
                if (Fields(type).All(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum)) return v;
                CopyFields(v, v, map); // v is a boxed copy already
                return v;
            }
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                map[v] = copy;
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[v] = copy;
                foreach (var e in (IList)v) copy.Add(CopyValue(e, map));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && (type.Assembly != typeof(object).Assembly || type.Namespace == "System.Collections.Generic"))
            {
                var copy = RuntimeHelpers.GetUninitializedObject(type);
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }
    }
}
