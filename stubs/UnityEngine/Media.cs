// Stand-in for the Unity engine: audio, lights, particles, animation, renderers, materials and
// textures, kept as state (nothing is heard or drawn).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, playOnAwake = true;
        bool playing;
        float started;

        public bool isPlaying => enabled && playing && clip != null && (loop || Time.time - started < clip.length);
        public void Play()
        {
            playing = true;
            started = Time.time;
            if (clip != null) Engine.sounds.Add($"{name}: {clip.name}{(loop ? " (loop)" : "")}");
        }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip c, float volumeScale = 1)
        {
            if (c != null) Engine.sounds.Add($"{name}: {c.name} (one shot)");
        }
        internal override void OnAwake() { if (playOnAwake && enabled) Play(); }
        /// <summary>As in Unity, enabling a play-on-awake source starts it and disabling stops it.</summary>
        internal override void OnEnabledChanged() { if (!enabled) Stop(); else if (playOnAwake) Play(); }
    }

    public class Light : Behaviour
    {
        public float intensity = 1, range = 10;
        public Color color = Color.white;
    }

    public class ParticleEmitter : Component
    {
        public bool enabled = true, emit = true;
        public float minEmission = 50, maxEmission = 50;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true, playOnAwake = true;
        public float startDelay;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// The body is empty, so nothing is removed, while Unity's Clear removes every particle the
        /// system holds.
        /// </summary>
        public void Clear() { }
        internal override void OnAwake() { if (playOnAwake) Play(); }
    }

    public enum QueueMode { CompleteOthers, PlayNow }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public string name;
        public float length, time;
        public bool enabled;
        public WrapMode wrapMode;
        public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
    }

    /// <summary>Clips play in turn; a playing clip's time advances with the frame; a clip that ends stops and rewinds.</summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly List<string> queue = new List<string>();

        public void AddClip(AnimationClip clip, string name) =>
            states[name] = new AnimationState { name = name, length = clip.length, wrapMode = clip.wrapMode };
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
        public bool isPlaying => states.Values.Any(s => s.enabled);
        public bool IsPlaying(string name) => this[name]?.enabled == true;

        public bool Play(string name)
        {
            if (!states.ContainsKey(name)) return false;
            foreach (var s in states.Values) if (s.name != name) { s.enabled = false; s.time = 0; }
            queue.Clear();
            var st = states[name];
            if (!st.enabled) st.time = 0;
            st.enabled = true;
            return true;
        }
        /// <summary>
        /// The fade length is ignored and the clip switches at once, while Unity blends from the
        /// playing clips to this one over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength = 0.3f) => Play(name);
        public void CrossFadeQueued(string name, float fadeLength = 0.3f, QueueMode mode = QueueMode.CompleteOthers)
        {
            if (mode == QueueMode.PlayNow || !isPlaying) Play(name); else queue.Add(name);
        }

        internal void Advance(float dt)
        {
            if (!enabled) return;
            foreach (var s in states.Values.Where(s => s.enabled).ToList())
            {
                s.time += dt;
                if (s.time < s.length) continue;
                if (s.wrapMode == WrapMode.Loop) s.time %= s.length;
                else if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
                else
                {
                    s.enabled = false; s.time = 0;
                    if (queue.Count > 0) { var next = queue[0]; queue.RemoveAt(0); var q = states[next]; q.time = 0; q.enabled = true; }
                }
            }
        }

        internal override void CopyFrom(Component original)
        {
            states = ((Animation)original).states.ToDictionary(kv => kv.Key, kv => new AnimationState
            { name = kv.Value.name, length = kv.Value.length, wrapMode = kv.Value.wrapMode });
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always true here, while Unity reports whether the shader can run on the current graphics
        /// hardware.
        /// </summary>
        public bool isSupported => true;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader = new Shader { name = "Diffuse" };
        public Material() { }
        public Material(Material m) { name = m.name; shader = m.shader; foreach (var kv in m.props) props[kv.Key] = kv.Value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetFloat(string n, float v) => props[n] = v;
        public float GetFloat(string n) => props.TryGetValue(n, out var v) && v is float f ? f : 0;
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => props.TryGetValue(n, out var v) && v is Color c ? c : Color.white;
        public void SetTextureOffset(string n, Vector2 o) => props[n + "_ST"] = o;
    }

    /// <summary>A renderer covers a unit cube around its object, scaled by the transform.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        public Material material { get => materials[0]; set => materials[0] = value; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        internal override void CopyFrom(Component original) =>
            materials = ((Renderer)original).materials.Select(m => new Material(m)).ToArray();
    }

    public class MeshRenderer : Renderer { }
}
