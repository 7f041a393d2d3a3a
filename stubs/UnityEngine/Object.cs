// Stands in for the Unity engine: Object identity, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] readonly int id = ++nextId;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null) && !exists.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !x, yNull = !y;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return other == null ? !this : other is Object o && this == o; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, default, default); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, true, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) UnityHost.destroys.Add((obj, UnityHost.now + Math.Max(0f, t))); }

        public static T FindObjectOfType<T>() where T : Object { T[] all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in UnityHost.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components) if (c is T t && c) found.Add(t);
            }
            return found.ToArray();
        }

        // Copies a GameObject hierarchy (or a component's object, returning the copied component).
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            // An original that is neither a GameObject nor a Component fails this cast with an
            // exception, while Unity can also instantiate other objects such as a
            // ScriptableObject.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var order = new List<GameObject>();
            GameObject root = CopyTree(source, map, order);
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            root.name = source.name + "(Clone)";
            if (!place) { position = source.transform.position; rotation = source.transform.rotation; }
            root.transform.localPosition = position; root.transform.localRotation = rotation;
            UnityHost.objects.AddRange(order);
            UnityHost.Activate(order);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> order)
        {
            var dst = new GameObject(src.name, false);
            dst.tag = src.tag;
            dst.activeSelfField = src.activeSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            order.Add(dst);
            foreach (Component c in src.components)
            {
                if (c is Transform || !c) continue;
                map[c] = dst.Attach(c.GetType());
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map, order);
                cc.transform.parentT = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        // Shallow field copy (fields declared below Component); arrays and lists are copied and their references remapped.
        static void CopyFields(Component from, Object to, Dictionary<Object, Object> map)
        {
            // Every instance field not marked NonSerialized is copied, private ones included,
            // while Unity's Instantiate copies only serialized fields. Instances of plain classes
            // other than arrays and List<T> stay shared between the original and the copy, where
            // Unity deep-copies serializable ones.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Events.UnityEventBase ev) return ev.Copy();
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }
    }
}
