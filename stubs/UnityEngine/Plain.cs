// Stand-in for Unity's device-side parts, which are not rebuilt: audio, rendering, art assets, fog and the
// immediate-mode GUI keep the state the code sets and do nothing more. Art assets are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int samples { get { return (int)(length * frequency); } }
        /// <summary>
        /// Fixed here, unlike Unity, where a clip reports its own sample rate and channel count.
        /// </summary>
        public int frequency { get { return 44100; } }
        public int channels { get { return 2; } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // Plays nothing: it keeps the clip, volume and playing state; a clip ends after its length.
    public class AudioSource : Behaviour
    {
        float startedAt, pausedAt;
        bool playing, paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        /// <summary>
        /// Keeps growing while paused and past a looping clip's end, unlike Unity, whose position
        /// holds on pause and wraps on loop.
        /// </summary>
        public float time { get { return playing ? Time.time - startedAt : 0f; } set { startedAt = Time.time - value; } }
        public bool isPlaying
        {
            get
            {
                if (playing && !paused && !loop && clip != null && Time.time - startedAt >= clip.length) playing = false;
                return playing && !paused;
            }
        }
        public void Play() { playing = true; paused = false; startedAt = Time.time; }
        /// <summary>
        /// The delay is ignored and playback starts at once, while Unity waits that many samples
        /// before playing.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Time.time; } }
        public void UnPause() { if (paused) { paused = false; startedAt += Time.time - pausedAt; } }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 4;
        public int height { get; set; } = 4;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
    }
    public class Shader : Object
    {
        /// <summary>
        /// Unknown names still give a shader here, while Unity returns null.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); name = source.name; }
        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public int renderQueue { get; set; }
        /// <summary>
        /// True only for names set on this material, while Unity checks the shader's properties.
        /// </summary>
        public bool HasProperty(string name) { return props.ContainsKey(name); }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return props.TryGetValue(name, out object v) ? (Color)v : Color.white; }
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { return props.TryGetValue(name, out object v) ? (float)v : 0f; }
        public void SetInt(string name, int value) { props[name] = (float)value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) { return props.TryGetValue(name, out object v) ? v as Texture : null; }
        public void SetVector(string name, Vector4 value) { props[name] = value; }
        public Vector4 GetVector(string name) { return props.TryGetValue(name, out object v) ? (Vector4)v : Vector4.zero; }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity counts a renderer visible only when some camera sees it, but here being enabled
        /// and active is enough.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; } }
        public Material[] sharedMaterials { get { return shared; } set { shared = value ?? new Material[0]; } }
        public Material material
        {
            // Hands out the shared material, not a per-renderer copy as Unity does, so edits reach
            // every renderer sharing it.
            get { if (shared.Length > 0 && shared[0] != null) return shared[0]; return sharedMaterial = new Material((Shader)null); }
            set { sharedMaterial = value; }
        }
        public Material[] materials { get { return shared; } set { sharedMaterials = value; } }
        /// <summary>
        /// Unity gives the box around the rendered mesh, but here it is the position with
        /// lossyScale as its size.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
    public class TrailRenderer : Renderer { public float time { get; set; } = 5f; public void Clear() { } }
    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
        // The stand-in's meshes hold no vertices, so combining them leaves nothing to join.
        public void CombineMeshes(CombineInstance[] combine) { }
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// Unity gives the filter its own copy of the shared mesh here, but this stub returns the
        /// shared mesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    // Immediate-mode GUI: nothing is drawn and no button is ever pressed.
    public class GUIStyleState { public Color textColor { get; set; } = Color.black; }
    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; wordWrap = other.wordWrap; normal.textColor = other.normal.textColor; }
        public int fontSize { get; set; }
        public bool wordWrap { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }
    public class GUISkin
    {
        public GUIStyle button { get; } = new GUIStyle();
        public GUIStyle label { get; } = new GUIStyle();
    }
    public sealed class GUILayoutOption { }
    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
    public static class GUILayout
    {
        static readonly GUILayoutOption option = new GUILayoutOption();
        public static GUILayoutOption Width(float width) { return option; }
        public static GUILayoutOption Height(float height) { return option; }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }
}
