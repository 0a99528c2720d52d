// Stand-in for the Unity player: registers the scenes, reads one step a line, runs the frames
// and prints what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    class Game
    {
        internal const string TitleScene = "TitleScene";
        readonly TextWriter output;

        internal Game(TextWriter output, int? seed, string dataFolder)
        {
            this.output = output;
            Engine.Reset();
            Build.clicks.Clear();
            if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
            PlayerPrefs.folder = dataFolder ?? ".";
            Debug.output = s => output.WriteLine("[log] " + s);
            AudioSource.played = s => output.WriteLine("[sound] " + s.clip.name + " volume " + F(s.volume) + " pitch " + F(s.pitch));
            Engine.sceneLoaded = s => output.WriteLine("[scene] " + s);
            Engine.exception = e => output.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + e.StackTrace);
            // The project's physics setting: the game's jumps (30 up) and projectiles (the dividing
            // wave must turn down below the 40-unit projectile bound) need more than Unity's default.
            Physics.Gravity = 50;
            Assets.Register();
            Engine.RegisterScene(TitleScene, Scenes.Title);
            Engine.RegisterScene("InputEditorScene", Scenes.InputEditor);
            Engine.RegisterScene("CharacterSelectScreen", Scenes.CharacterSelect);
            Engine.RegisterScene("ZebuguDiningRoom", Scenes.Battle);
            Engine.LoadSceneNow(TitleScene);
        }

        static string F(float f) { return f.ToString("0.00", CultureInfo.InvariantCulture); }

        static string Deg(float f) { return F((float)Math.Round(f, 2) + 0f); }
        static bool White(Color c) { return c.r >= 1 && c.g >= 1 && c.b >= 1; }
        static string Hex(Color c) { return "#" + Byte(c.r) + Byte(c.g) + Byte(c.b); }
        static string Byte(float f) { return ((int)Math.Round(Math.Max(0, Math.Min(1, f)) * 255)).ToString("X2"); }
        static string Tint(Color c) { return White(c) ? "" : Hex(c); }
        // The scripts hide panels by moving them off the canvas.
        static bool OnCanvas(Vector3 at) { return Mathf.Abs(at.x) < 1400 && Mathf.Abs(at.y) < 800; }

        // Runs one frame with the given keys held and raw axes set.
        internal void Frame(IEnumerable<KeyCode> keys, IDictionary<string, float> axes)
        {
            Input.Set(keys, axes);
            Engine.RunFrame();
        }

        internal void Frames(int count, params KeyCode[] keys)
        {
            for (int i = 0; i < count; i++) Frame(keys, new Dictionary<string, float>());
        }

        // One step: "KEY KEY joy_0_axis_1=0.5 [frames]", "wait N", "click NAME", "screen".
        // Returns false on "quit".
        internal bool Step(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            switch (words[0].ToLowerInvariant())
            {
                case "quit": return false;
                case "screen": output.Write(Screen()); return true;
                case "click": Click(string.Join(" ", words, 1, words.Length - 1)); Frames(1); return true;
                case "wait": Frames(words.Length > 1 ? int.Parse(words[1]) : 1); return true;
            }
            List<KeyCode> keys = new List<KeyCode>();
            Dictionary<string, float> axes = new Dictionary<string, float>();
            int frames = 1;
            for (int i = 0; i < words.Length; i++)
            {
                string w = words[i];
                int n;
                KeyCode k;
                if (i == words.Length - 1 && int.TryParse(w, out n)) frames = n;
                else if (w.Contains("=")) axes[w.Substring(0, w.IndexOf('='))] = float.Parse(w.Substring(w.IndexOf('=') + 1), CultureInfo.InvariantCulture);
                else if (Enum.TryParse(w, true, out k) && !char.IsDigit(w[0])) keys.Add(k);
                else throw new FormatException("unknown key '" + w + "'");
            }
            for (int i = 0; i < frames; i++) Frame(keys, axes);
            return true;
        }

        // Clicks a named button or toggle, as Unity's event system would.
        internal void Click(string name)
        {
            foreach (KeyValuePair<GameObject, System.Action> c in new List<KeyValuePair<GameObject, System.Action>>(Build.clicks))
            {
                if (c.Key == null || c.Key.name != name || !c.Key.activeInHierarchy) continue;
                Toggle t = c.Key.GetComponent<Toggle>();
                if (t != null) t.isOn = !t.isOn;
                output.WriteLine("[click] " + name);
                c.Value();
                return;
            }
            output.WriteLine("[click] no button named " + name);
        }

        // The screen as text: the scene, visible texts, images by parent, button tints, sliders, toggles,
        // renderers and fighters, with colours where they aren't white.
        internal string Screen()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("== " + Engine.activeScene + " ==");
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                Text t = go.GetComponent<Text>();
                bool onCanvas = OnCanvas(go.transform.position);
                string label = (go.transform.parent == null ? "" : go.transform.parent.name + "/") + go.name;
                if (t != null && t.enabled && onCanvas && t.text.Length > 0) sb.AppendLine(label + ": " + t.text.Replace("\n", " / ") + (White(t.color) ? "" : " " + Hex(t.color)));
                StringBuilder images = new StringBuilder();
                foreach (Transform child in go.transform)
                {
                    Image i = child.GetComponent<Image>();
                    if (i != null && i.enabled && i.sprite != null && child.gameObject.activeInHierarchy && OnCanvas(child.position)) images.Append(" " + child.name + "=" + i.sprite.name + (child.localRotation.z == 0 ? "" : "@" + F(child.localRotation.eulerAngles.z))
                            + (go.GetComponent<Canvas>() == null ? "" : "(" + child.localPosition.x.ToString("0") + "," + child.localPosition.y.ToString("0") + ")")
                            + Tint(i.color) + (child.localScale.x == 1 ? "" : "*" + F(child.localScale.x)));
                }
                if (images.Length > 0) sb.AppendLine(label + " [images]" + images);
                // A button shows its disabled tint where the scene made it not interactable, else its normal one.
                Button bt = go.GetComponent<Button>();
                Color shown = bt == null ? Color.white : White(bt.colors.disabledColor) ? bt.colors.normalColor : bt.colors.disabledColor;
                if (onCanvas && !White(shown)) sb.AppendLine(label + " [button] " + Hex(shown));
                Slider s = go.GetComponent<Slider>();
                if (s != null) sb.AppendLine(label + " [slider] " + F(s.value));
                Toggle tg = go.GetComponent<Toggle>();
                if (tg != null) sb.AppendLine(label + " [toggle] " + (tg.isOn ? "on" : "off"));
                foreach (Component c in go.components)
                {
                    Renderer r = c as Renderer;
                    if (r == null || r.destroyed || !r.enabled) continue;
                    Quaternion q = go.transform.rotation;
                    Vector3 turn = q.eulerAngles;
                    StringBuilder look = new StringBuilder();
                    SpriteRenderer sr = r as SpriteRenderer;
                    if (sr != null) look.Append(" sprite=" + (sr.sprite == null ? "none" : sr.sprite.name) + " " + Hex(sr.color));
                    else foreach (Material m in r.shared) look.Append(" " + (m == null ? "none" : Hex(m.color)));
                    sb.AppendLine(label + " [renderer] at (" + F(go.transform.position.x) + ", " + F(go.transform.position.y) + ")"
                        + (q.x == 0 && q.y == 0 && q.z == 0 ? "" : " @(" + Deg(turn.x) + ", " + Deg(turn.y) + ", " + Deg(turn.z) + ")") + look);
                }
                BattleController b = go.GetComponent<BattleController>();
                if (b != null)
                {
                    Vector3 p = go.transform.position;
                    Action a = b.getCurrentAction();
                    sb.AppendLine("fighter " + b.charName + " P" + (b.playerNum ? 1 : 2) + " at (" + F(p.x) + ", " + F(p.y) + ") facing " + (b.getDirection() ? "right" : "left")
                        + " action " + (a == null ? "-" : a.getActionName()) + " health " + b.health + "/" + b.maxHealth + " energy " + b.energy + "/" + b.maxEnergy);
                }
            }
            return sb.ToString();
        }
    }
}
