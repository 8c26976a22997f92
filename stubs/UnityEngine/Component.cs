// Stand-in for the Unity engine (headless): Component, Transform and RectTransform, the hierarchy with plain positions.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

        public void GetComponentsInChildren<T>(List<T> results) { go.GetComponentsInChildren(false, results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { go.GetComponentsInChildren(includeInactive, results); }

        internal virtual void Refresh() { }

        internal virtual void Kill() { destroyed = true; }
    }

    public class Transform : Component
    {
        internal Transform parent_tr;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles { get; set; }

        // World values compose the local ones plainly with the parents' (no rotation or scale).
        public Vector3 position
        {
            get { return parent_tr == null ? localPosition : parent_tr.position + localPosition; }
            set { localPosition = parent_tr == null ? value : value - parent_tr.position; }
        }

        public Vector3 eulerAngles { get { return parent_tr == null ? localEulerAngles : parent_tr.eulerAngles + localEulerAngles; } }

        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } }

        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } }

        public Transform parent { get { return parent_tr; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform p = parent; p != null; p = p.parent_tr)
                if (p == this) return;
            Vector3 world = position;
            Detach();
            parent_tr = parent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays) position = world;
            gameObject.Refresh();
        }

        // Finds the child at the slash-separated path; a missing part is made as a blank child.
        public Transform Find(string path)
        {
            // Unity's Transform.Find returns null when a part of the path is missing; this one
            // never does, because each missing part becomes a new empty child, so a lookup that
            // should fail instead grows the hierarchy.
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.children.Find(c => c.name == part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t;
        }

        internal void Detach()
        {
            if (parent_tr != null) parent_tr.children.Remove(this);
            parent_tr = null;
        }

        internal virtual void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localEulerAngles = t.localEulerAngles;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        Vector2 size;

        internal RectTransform() { }

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Here anchoredPosition is simply localPosition, because there are no anchors; in Unity it
        /// is measured from the anchors' reference point. Setting it keeps the old z.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }

        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

        public Rect rect { get { return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            this.size = axis == Axis.Horizontal ? new Vector2(size, this.size.y) : new Vector2(this.size.x, size);
        }

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r) { size = r.size; pivot = r.pivot; }
        }
    }
}
