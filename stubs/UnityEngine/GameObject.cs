// Stand-in for the Unity engine (headless): GameObject, its components, active flags and the blanks that stand for missing scene content.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every live object, in creation order; roots are those without a parent.
        internal static readonly List<GameObject> all = new List<GameObject>();
        static readonly HashSet<Type> filling = new HashSet<Type>();

        internal readonly List<Component> components = new List<Component>();
        internal bool is_asset;   // a loaded prefab: outside the scene, never active in it
        internal string tag = "Untagged";
        bool active_self = true;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            is_asset = asset;
            Attach(new Transform());
            all.Add(this);
        }

        public bool activeSelf { get { return active_self; } }

        public bool activeInHierarchy
        {
            get { return active_self && !is_asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active_self == value) return;
            active_self = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component { return (T)Add(typeof(T), true); }

        // Calls the method of that name with one argument on each script of the object.
        public void SendMessage(string methodName, object value)
        {
            // A method is found only if it takes exactly one parameter of the value's runtime
            // type. When no script has such a method, nothing happens; Unity's SendMessage logs a
            // missing-receiver error by default.
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                mb.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { value.GetType() }, null)?.Invoke(mb, new[] { value });
        }

        /// <summary>
        /// For a concrete component type, this GetComponent&lt;T&gt; never gives null, because a
        /// missing component is added on the spot; in Unity it gives null.
        /// </summary>
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            Component c = Below(typeof(T), includeInactive).FirstOrDefault();
            // When nothing matches below this object, or the object is inactive and
            // includeInactive is false, the fallback adds a blank component to this object rather
            // than giving null as Unity does.
            return (T)(object)(c ?? GetComponent(typeof(T)));
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Below(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(Below(typeof(T), includeInactive).Cast<T>());
        }

        // Finds the component, or adds a blank one in place of what the missing scene would hold.
        internal Component GetComponent(Type type)
        {
            Component c = components.FirstOrDefault(type.IsInstanceOfType);
            if (c == null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) c = Add(type, true);
            return c;
        }

        IEnumerable<Component> Below(Type type, bool include_inactive)
        {
            if (!include_inactive && !activeInHierarchy) yield break;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) yield return c;
            foreach (Transform child in transform.children.ToArray())
                foreach (Component c in child.gameObject.Below(type, include_inactive)) yield return c;
        }

        void Attach(Component c)
        {
            c.go = this;
            if (c is Transform t) { transform = t; components.Insert(0, t); }
            else components.Add(c);
        }

        internal Component Add(Type type, bool fill)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(transform)) Swap(transform, (Transform)Activator.CreateInstance(type, true));
                return transform;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(rc.type.IsInstanceOfType)) Add(rc.type, fill);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (fill) Fill(c);
            c.Refresh();
            return c;
        }

        internal void Remove(Component c)
        {
            c.Kill();
            components.Remove(c);
        }

        // A RectTransform takes the place of the plain Transform, as adding one does in the engine.
        void Swap(Transform old, Transform t)
        {
            t.go = this;
            t.CopyFrom(old);
            t.parent_tr = old.parent_tr;
            if (t.parent_tr != null) t.parent_tr.children[t.parent_tr.children.IndexOf(old)] = t;
            t.children.AddRange(old.children);
            foreach (Transform child in t.children) child.parent_tr = t;
            transform = t;
            components[0] = t;
            old.destroyed = true;
        }

        // Null serialized fields of engine-object types get blank children named after the field.
        void Fill(Component c)
        {
            Type type = c.GetType();
            if (!filling.Add(type)) return;
            try
            {
                foreach (FieldInfo f in SerializedFields(type))
                {
                    Type ft = f.FieldType;
                    if (f.GetValue(c) != null || filling.Contains(ft)) continue;
                    if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft == typeof(GameObject))
                        f.SetValue(c, transform.Find(f.Name).gameObject);
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                        f.SetValue(c, transform.Find(f.Name).gameObject.GetComponent(ft));
                }
            }
            finally { filling.Remove(type); }
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                    if (!f.IsInitOnly && (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(SerializeField), true))) yield return f;
        }

        // Runs Awake, OnEnable and OnDisable wherever the active state of this subtree changed.
        internal void Refresh()
        {
            foreach (Component c in components.ToArray()) c.Refresh();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Refresh();
        }

        internal void Kill()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            foreach (Component c in components.ToArray()) c.Kill();
            destroyed = true;
            transform.Detach();
            all.Remove(this);
        }

        // The clone takes the name with "(Clone)", the same children and component types, and the
        // serialized field values; references inside the copied tree point at the copies.
        internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            foreach (Object o in map.Values)
                if (o is GameObject g) g.is_asset = false;
            root.transform.SetParent(parent, false);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { active_self = src.active_self, tag = src.tag };
            if (src.transform.GetType() != typeof(Transform)) go.Add(src.transform.GetType(), false);
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Skip(1)) map[c] = go.Add(c.GetType(), false);
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // The enabled state is copied from the source to the clone. The loop below copies
            // serialized fields, but only references, Object arrays, strings, value types and
            // nulls; other values keep the clone's defaults.
            if (from is Behaviour b) ((Behaviour)to).enabled_flag = b.enabled_flag;
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                object v = f.GetValue(from);
                if (v is Object o) f.SetValue(to, map.TryGetValue(o, out Object copy) ? copy : o);
                else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++)
                        if (arr.GetValue(i) is Object e && map.TryGetValue(e, out Object ec)) arr.SetValue(ec, i);
                    f.SetValue(to, arr);
                }
                else if (v == null || v is string || v.GetType().IsValueType) f.SetValue(to, v);
            }
        }
    }
}
