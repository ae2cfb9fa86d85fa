// Stand-in for Unity's Transform and RectTransform (engine not available here): a local position,
// rotation and scale under a parent; world values are composed through the parents.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentField is null ? localPos : parentField.TransformPoint(localPos);
            set => localPos = parentField is null ? value : parentField.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentField is null ? localRot : parentField.rotation * localRot;
            set => localRot = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// This multiplies the scales component by component and ignores rotation between parent
        /// and child, while Unity derives lossyScale from the world matrix, so a rotated parent
        /// with non-uniform scale gives different values.
        /// </summary>
        public Vector3 lossyScale => parentField is null ? localScl : Vector3.Scale(parentField.lossyScale, localScl);

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }

        /// <summary>Moves along the object's own axes (Space.Self).</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public Vector3 TransformPoint(Vector3 p)
        {
            for (var t = this; t is not null; t = t.parentField) p = t.localRot * Vector3.Scale(t.localScl, p) + t.localPos;
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentField is not null) p = parentField.InverseTransformPoint(p);
            p = Quaternion.Inverse(localRot) * (p - localPos);
            return new Vector3(Div(p.x, localScl.x), Div(p.y, localScl.y), Div(p.z, localScl.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        // ---- hierarchy ----
        public Transform parent { get => parentField; set => SetParent(value); }
        public Transform root { get { var t = this; while (t.parentField is not null) t = t.parentField; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This loops over a copy of the children, so adding or removing children during the loop
        /// does not change it, unlike Unity's enumerator, which reads GetChild by index as it goes.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        /// <summary>The descendant at a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) is null) return null;
            return t;
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>Reparents; OnEnable/OnDisable follow when activeInHierarchy changes.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            SetParentQuiet(parent, worldPositionStays);
            EngineHost.Sync(gameObject);
        }

        /// <summary>Makes every child a root object.</summary>
        public void DetachChildren() { foreach (var child in children.ToArray()) child.SetParent(null); }

        /// <summary>
        /// Unity refuses a new parent that is this transform or one of its descendants, but no such
        /// check is made here, so a loop in the hierarchy can form.
        /// </summary>
        internal void SetParentQuiet(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentField)) return;
            var (wp, wr, ws) = (position, rotation, lossyScale);
            parentField?.children.Remove(this);
            parentField = p;
            p?.children.Add(this);
            if (!worldPositionStays) return;
            position = wp;
            rotation = wr;
            var ps = p is null ? Vector3.one : p.lossyScale;
            localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
        }

        /// <summary>Puts t (a RectTransform) in this one's place: same values, parent and children.</summary>
        internal Transform ReplaceWith(Transform t)
        {
            t.gameObject = gameObject;
            (t.localPos, t.localRot, t.localScl, t.parentField) = (localPos, localRot, localScl, parentField);
            t.children.AddRange(children);
            foreach (var c in children) c.parentField = t;
            if (parentField is not null) parentField.children[parentField.children.IndexOf(this)] = t;
            gameObject.components[0] = t;
            destroyed = true;
            return t;
        }
    }

    /// <summary>The transform of a UI object; no layout here.</summary>
    public sealed class RectTransform : Transform { }
}
