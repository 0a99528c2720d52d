// Stand-in for the Unity editor's scene and prefab files: small helpers that the scene builders
// use to make objects, UI and placeholder art in code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    static class Build
    {
        // Click handlers, as a scene's Button.onClick or Toggle.onValueChanged would wire them.
        internal static Dictionary<GameObject, System.Action> clicks = new Dictionary<GameObject, System.Action>();

        internal static GameObject Go(string name, Transform parent = null, bool ui = false)
        {
            GameObject go = new GameObject(name, ui);
            if (parent != null) go.transform.SetParent(parent);
            return go;
        }

        internal static GameObject Go(string name, Transform parent, Vector3 localPosition, Vector3 localScale)
        {
            GameObject go = Go(name, parent);
            go.transform.localPosition = localPosition;
            go.transform.localScale = localScale;
            return go;
        }

        internal static GameObject Ui(string name, Transform parent) { return Go(name, parent, true); }

        internal static Text Text(string name, Transform parent, string text = "")
        {
            Text t = Ui(name, parent).AddComponent<Text>();
            t.text = text;
            t.font = Art.Font;
            return t;
        }

        internal static Image Image(string name, Transform parent)
        {
            Image i = Ui(name, parent).AddComponent<Image>();
            i.sprite = Art.Sprite(name);
            return i;
        }

        internal static Canvas Canvas()
        {
            return Ui("Canvas", null).AddComponent<Canvas>();
        }

        internal static Camera Camera(string name, bool main, Vector3 position)
        {
            GameObject go = Go(name);
            go.transform.position = position;
            Camera c = go.AddComponent<Camera>();
            // This stub marks the main camera with a flag; Unity finds Camera.main by the
            // MainCamera tag.
            c.isMain = main;
            return c;
        }

        internal static GameObject Button(string name, Transform parent, string label, System.Action onClick)
        {
            GameObject go = Ui(name, parent);
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            Text(name + "Text", go.transform, label);
            clicks[go] = onClick;
            return go;
        }

        internal static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
        {
            BoxCollider b = go.AddComponent<BoxCollider>();
            b.center = center;
            b.size = size;
            b.isTrigger = trigger;
            return b;
        }

        // A prefab: an asset that is never in a scene, copied by Instantiate.
        internal static GameObject Prefab(string name, Action<GameObject> fill, bool ui = false)
        {
            bool was = Engine.buildingAssets;
            Engine.buildingAssets = true;
            try
            {
                GameObject go = Go(name, null, ui);
                fill(go);
                return go;
            }
            finally { Engine.buildingAssets = was; }
        }
    }

    // Blank placeholder art: sprites, fonts, plain coloured materials, silent clips with a length.
    static class Art
    {
        internal static readonly Font Font = new Font("Placeholder");
        internal static Sprite Sprite(string name) { return new Sprite(name); }
        internal static Material Material(string name, Color color) { return new Material(name, color); }
        internal static AudioClip Clip(string name, float length) { return new AudioClip(name, length); }

        internal static Sprite[] Sprites(string name, int count)
        {
            Sprite[] s = new Sprite[count];
            for (int i = 0; i < count; i++) s[i] = Sprite(name + i);
            return s;
        }

        // One blank clip of one second for each state name.
        internal static RuntimeAnimatorController Controller(IEnumerable<string> states)
        {
            List<AnimationClip> clips = new List<AnimationClip>();
            foreach (string s in states) clips.Add(new AnimationClip(s, 1f));
            return new RuntimeAnimatorController(clips.ToArray());
        }
    }
}
