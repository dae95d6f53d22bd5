// Stand-in for the engine's base object (UnityEngine.Object): names, the engine's
// "fake null" for destroyed objects, Destroy, Instantiate and the Find* lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return id; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Engine.DestroyLater(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // This stub keeps the root of a child object, where Unity accepts only root
            // GameObjects and logs a warning for any other.
            if (go != null) Engine.KeepOnLoad(go.transform.root.gameObject);
        }

        public static Object Instantiate(Object original) { return Copy(original, null); }

        public static Object Instantiate(Object original, Transform parent) { return Copy(original, parent); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

        // Components (or GameObjects) of active objects in loaded scenes; prefabs are never found.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        // ---- Instantiate: copy the tree, then the serialized fields with references remapped ----

        static Object Copy(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // A non-GameObject is copied shallowly here, so its arrays, lists and other
                // reference fields stay shared with the original, where Unity copies the
                // serialized fields.
                Object clone = (Object)original.MemberwiseClone();
                clone.id = ++lastId;
                clone.name = original.name + "(Clone)";
                return clone;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            copy.name = source.name + "(Clone)";

            Engine.Place(copy, parent);
            if (parent == null)
                copy.transform.localPosition = source.transform.position;
            Engine.RefreshActive(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(null, source.name);
            copy.activeSelf = source.activeSelf;
            copy.tag = source.tag;
            copy.transform.CopyFrom(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = source.components[i];
                Component n = copy.AddComponentInternal(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledSelf = b.enabledSelf;
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParentInternal(copy.transform);
            }
            return copy;
        }

        // Public fields and [SerializeField] ones; a stand-in engine component (defined in this
        // library) copies all its fields, as they stand for the engine's own serialized state.
        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !IsSerializable(f.FieldType)) continue;
                    if (f.IsPublic || engineType || f.IsDefined(typeof(SerializeField), true))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return true;
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null field of a serializable class stays null in the copy, where Unity's
            // serializer cannot store null for such fields and gives the clone a new instance.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsValueType || t == typeof(string)) return value;
            if (value is Array a)
            {
                Array arr = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                return arr;
            }
            if (value is IList list)
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object item in list) l.Add(CopyValue(item, map));
                return l;
            }
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                copy = Activator.CreateInstance(t, true);
            CopyFields(value, copy, t, map);
            return copy;
        }
    }
}
