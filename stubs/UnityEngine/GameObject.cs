// Stand-in for Unity's GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType { Cube }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool keptOnLoad;
        internal bool isAsset;
        Transform tr;

        public GameObject() : this("New Game Object", false) { }
        internal GameObject(string name, bool rect = false)
        {
            this.name = name;
            isAsset = Engine.buildingAssets;
            tr = rect ? new RectTransform() : new Transform();
            Attach(tr);
            if (!isAsset) Engine.Register(this);
        }

        public Transform transform { get { return tr; } }
        public int layer { get; set; }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only Awake runs for a tree that has just become active; Unity also sends OnEnable and
        /// OnDisable when activity changes, which this stub never does.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.AwakeTree(this);
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        internal Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            if (!isAsset && !Engine.deferAwake && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Only a MeshRenderer and a BoxCollider are added here; Unity's cube also gets a
        /// MeshFilter holding the cube mesh.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject("Cube");
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T mine = GetComponent<T>();
            if (mine != null) return mine;
            foreach (Transform child in tr.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T && !c.destroyed) found.Add((T)(object)c);
            foreach (Transform child in tr.children) child.gameObject.Collect(found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        /// <summary>
        /// Setting this only flips the flag; Unity also sends OnEnable or OnDisable to the script.
        /// </summary>
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }
}
