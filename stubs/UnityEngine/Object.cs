// Stand-in for Unity's Object: null-equality after destruction, Destroy, Instantiate (a serializing copy), Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null ? c.gameObject.name : objName; }
            set { Component c = this as Component; if (c != null) c.gameObject.name = value; else objName = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Component c = target as Component;
            GameObject go = c != null ? c.gameObject : target as GameObject;
            // A child object marks its root here. Unity acts only on root objects and warns for
            // others.
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T) found.Add(go as T);
                foreach (Component c in go.components)
                    if (c is T && !c.destroyed) found.Add(c as T);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original as GameObject;
            if (go != null) return Engine.CloneGameObject(go) as T;
            // For a component this makes a lone copy of the component only. Unity would instead
            // clone the component's whole GameObject and return the matching component on that
            // clone.
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            // This copies every writable field of the top object, private and non-serialized ones
            // too. Unity's copy carries only serialized fields.
            Cloner.CopyFields(original, copy, null, true);
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }
    }

    // Copies what Unity would serialize from one object to its copy, pointing references into the
    // copied hierarchy at the copies.
    static class Cloner
    {
        internal static void CopyFields(object from, object to, Dictionary<object, object> map, bool all)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !engineType) continue;
                    if (!all && !engineType && !f.IsPublic) continue;
                    if (!all && !engineType && (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    object v = f.GetValue(from);
                    if (engineType) { f.SetValue(to, Remap(v, map)); continue; }
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(to, Copy(v, f.FieldType, map));
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            object mapped;
            if (v != null && map != null && map.TryGetValue(v, out mapped)) return mapped;
            return v;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        static object Copy(object v, Type t, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object) return Remap(v, map);
            if (t.IsValueType || v is string) return v;
            if (v is Array)
            {
                Array a = (Array)v;
                Array c = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i), t.GetElementType(), map), i);
                return c;
            }
            if (v is IList)
            {
                Type e = t.GetGenericArguments()[0];
                IList c = (IList)Activator.CreateInstance(t);
                foreach (object o in (IList)v) c.Add(Copy(o, e, map));
                return c;
            }
            object copy = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, copy, map, false);
            return copy;
        }
    }
}
