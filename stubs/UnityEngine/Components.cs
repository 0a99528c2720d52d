// Stand-in for Unity's animation, rendering, camera and audio components: plain data, plus the
// animator's clock, the camera's perspective projection and the audio source's play time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        float clipLength;
        internal AnimationClip(string name, float length) { this.name = name; clipLength = length; }
        public float length { get { return clipLength; } }
    }

    public class RuntimeAnimatorController : Object
    {
        AnimationClip[] clips;
        internal RuntimeAnimatorController(AnimationClip[] clips) { this.clips = clips; }
        public AnimationClip[] animationClips { get { return clips; } }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        internal float time;
        public float normalizedTime { get { return time; } }
        /// <summary>
        /// Only the bare state name matches here; Unity's IsName also accepts the full path with
        /// the layer name in front.
        /// </summary>
        public bool IsName(string name) { return state != null && state == name; }
    }

    // Switches state at once; normalizedTime runs by deltaTime * speed / the length of the state's clip.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1;
        internal string state;
        internal float time;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            time = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime;
        }

        /// <summary>
        /// Unlike Unity, which blends from the current state over the given transition duration,
        /// this stub switches to the new state at once from its start and ignores the duration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName, 0, 0); }
        /// <summary>
        /// Always false in this stub, so transitions never show; Unity returns true while a
        /// cross-fade is running.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state, time = time }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

        internal void Advance(float dt)
        {
            if (state == null || runtimeAnimatorController == null) return;
            foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                if (string.Equals(c.name, state, StringComparison.OrdinalIgnoreCase) && c.length > 0)
                {
                    time += dt * speed / c.length;
                    return;
                }
        }
    }

    public class Renderer : Component
    {
        internal Material[] shared = new Material[0];
        internal bool ownsMaterials;
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        // Like Unity, the first read gives this renderer its own copies of the shared materials.
        public Material[] materials
        {
            get
            {
                if (!ownsMaterials)
                {
                    Material[] own = new Material[shared.Length];
                    for (int i = 0; i < shared.Length; i++) own[i] = shared[i] == null ? null : Object.Instantiate(shared[i]);
                    shared = own;
                    ownsMaterials = true;
                }
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); ownsMaterials = true; }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set { shared = new[] { value }; ownsMaterials = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    // Perspective projection onto a fixed 1920x1080 screen, 60 degrees high.
    public sealed class Camera : Behaviour
    {
        internal const int ScreenWidth = 1920, ScreenHeight = 1080;
        internal bool isMain;
        internal float fieldOfView = 60;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float depth { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }

        /// <summary>
        /// Unity picks the first enabled camera tagged MainCamera; this stub looks at its own
        /// isMain flag instead of a tag.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.isMain && c.enabled) return c;
                return null;
            }
        }

        public int pixelWidth { get { return (int)(ScreenWidth * rect.width); } }
        int pixelHeight { get { return (int)(ScreenHeight * rect.height); } }
        public float aspect { get { return pixelHeight == 0 ? 1 : (float)pixelWidth / pixelHeight; } }
        float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
            float z = Math.Abs(v.z) < 1e-5f ? 1e-5f : v.z;
            float halfH = pixelHeight / 2f;
            return new Vector3(ScreenWidth * rect.x + pixelWidth / 2f + v.x / (z * Tan) * halfH,
                ScreenHeight * rect.y + halfH + v.y / (z * Tan) * halfH, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfH = pixelHeight / 2f;
            float x = (position.x - ScreenWidth * rect.x - pixelWidth / 2f) / halfH * position.z * Tan;
            float y = (position.y - ScreenHeight * rect.y - halfH) / halfH * position.z * Tan;
            return transform.position + Quaternion.Rotate(transform.rotation, new Vector3(x, y, position.z));
        }
    }

    public sealed class AudioClip : Object
    {
        float clipLength;
        AudioClip() { }
        internal AudioClip(string name, float length) { this.name = name; clipLength = length; }
        internal float length { get { return clipLength; } }
    }

    // Time advances while it plays, and it stops at the clip's end.
    public sealed class AudioSource : Behaviour
    {
        internal static Action<AudioSource> played = delegate { };
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = clip != null;
            if (isPlaying) played(this);
        }

        internal void Advance(float dt)
        {
            if (!isPlaying) return;
            time += dt * Math.Abs(pitch);
            if (time >= clip.length) { time = 0; isPlaying = false; }
        }
    }
}
