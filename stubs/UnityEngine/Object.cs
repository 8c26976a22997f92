// Stand-in for the Unity engine (headless): Object, its null semantics, Destroy, Instantiate and the object searches.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null and tests false, as in the engine.
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool a_null = !a, b_null = !b;
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return base.Equals(other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj)
        {
            // Objects are destroyed at once here, while Unity waits until the current frame's
            // update loop has finished.
            if (obj is GameObject go) go.Kill();
            else if (obj is Component c && !(c is Transform)) c.gameObject.Remove(c);
            else if (!(obj is null) && !(obj is Component)) obj.destroyed = true;
        }

        public static Object Instantiate(Object original) { return Instantiate(original, null); }

        public static Object Instantiate(Object original, Transform parent)
        {
            // Only a GameObject or a component can be cloned here; any other Object, such as a
            // Material, throws, while Unity copies it.
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (!go) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject.Clone(go, parent, map);
            return map[original];
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            return GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }
    }
}
