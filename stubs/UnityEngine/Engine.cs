// Stand-in for the Unity player loop: scene objects, messages found by name, the frame order,
// deferred destruction, scene loading and the copy made by Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static List<GameObject> objects = new List<GameObject>();
        static List<Object> pendingDestroy = new List<Object>();
        static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        static string pendingScene;
        internal static string activeScene = "";
        internal static bool buildingAssets;
        internal static bool deferAwake;
        internal static int frameCount;
        internal static Action<string> sceneLoaded = delegate { };
        internal static Action<Exception> exception = e => Console.WriteLine("[exception] " + e);

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static List<GameObject> SceneObjects() { return new List<GameObject>(objects); }

        // Resets everything a run holds: objects, scenes and statics of the stand-in.
        internal static void Reset()
        {
            objects.Clear();
            pendingDestroy.Clear();
            scenes.Clear();
            pendingScene = null;
            activeScene = "";
            frameCount = 0;
            Time.timeScale = 1;
            Input.Clear();
            Physics.Clear();
            Resources.Clear();
        }

        internal static void RegisterScene(string name, System.Action build) { scenes[name] = build; }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            pendingScene = name;
        }

        // Loads a scene now: destroys what is not kept, builds the new one, then wakes it.
        internal static void LoadSceneNow(string name)
        {
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            activeScene = name;
            deferAwake = true;
            try { scenes[name](); }
            finally { deferAwake = false; }
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.keptOnLoad) AwakeTree(go);
            sceneLoaded(name);
        }

        // ---- messages ----
        static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name) { m = mi; break; }
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = FindMessage(c.GetType(), message);
            if (m == null) return;
            // Like Unity, an exception in a script is logged and the frame goes on.
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { exception(e.InnerException); }
        }

        /// <summary>
        /// Only Awake is sent here; Unity also calls OnEnable right after Awake on an enabled
        /// script, which this stub never does.
        /// </summary>
        internal static void Awake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.awoken || b.destroyed) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (go.isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Awake(c);
            foreach (Transform t in go.transform) AwakeTree(t.gameObject);
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        // One frame in Unity's order.
        internal static void RunFrame()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b)) { b.started = true; if (!b.awoken) Awake(b); Send(b, "Start"); }
            Physics.Step();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) Send(b, "Update");
            foreach (GameObject go in SceneObjects())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                    {
                        Animator a = c as Animator;
                        if (a != null && a.enabled) a.Advance(Time.deltaTime);
                        AudioSource s = c as AudioSource;
                        // Audio moves by a fixed 1/60 s each frame in this stub, whatever
                        // Time.deltaTime is, while Unity's audio follows its own real-time clock.
                        if (s != null) s.Advance(1f / 60f);
                    }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) Send(b, "LateUpdate");
            FlushDestroys();
            frameCount++;
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadSceneNow(s);
            }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object o) { if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o); }

        internal static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            Component comp = o as Component;
            if (comp != null)
            {
                // Destroying a Transform here takes its whole GameObject with it; Unity refuses to
                // destroy a Transform component and leaves the object alone.
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awoken) Send(b, "OnDestroy");
            c.destroyed = true;
        }

        // ---- Instantiate ----
        internal static GameObject CloneGameObject(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            bool wasBuilding = buildingAssets;
            buildingAssets = false;
            GameObject copy;
            try { copy = CopyTree(original, null, map); }
            finally { buildingAssets = wasBuilding; }
            foreach (KeyValuePair<object, object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform)) Cloner.CopyFields(from, pair.Value, map, false);
            }
            foreach (object o in map.Values)
                if (o is Renderer) ((Renderer)o).ownsMaterials = false;
            copy.name = original.name + "(Clone)";
            if (!deferAwake) AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<object, object> map)
        {
            GameObject to = new GameObject(from.name, from.transform is RectTransform);
            to.layer = from.layer;
            to.activeSelf = from.activeSelf;
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            if (parent != null)
            {
                to.transform.parentSet(parent);
            }
            foreach (Component c in from.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = to;
                to.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in from.transform) CopyTree(child.gameObject, to.transform, map);
            return to;
        }
    }
}
