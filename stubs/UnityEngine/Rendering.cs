// Stand-in for the Unity engine's rendering side: Camera projection, renderers, materials, meshes, textures,
// lights, particles, GUIText, Animator, and the immediate-mode GUI (which records what each frame drew).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Maps between viewport, screen and world with a perspective built from the field of view and
    /// aspect, and keeps renderer, material and mesh data as plain fields. GUI calls only add text
    /// lines to GUI.drawn, which BeginPass clears each pass. A queued click is taken by the first
    /// Button drawn that contains it.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f;
        public float[] layerCullDistances = new float[32];
        float? _aspect;

        public static Camera current;
        public static Camera main
        {
            get
            {
                foreach (var go in EngineHost.all)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        public float aspect { get { return _aspect ?? (float)pixelWidth / pixelHeight; } set { _aspect = value; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        Vector3 FromViewport(float vx, float vy, float z)
        {
            Vector3 local = new Vector3((vx * 2 - 1) * TanHalf * aspect * z, (vy * 2 - 1) * TanHalf * z, z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return FromViewport(p.x, p.y, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return FromViewport(p.x / pixelWidth, p.y / pixelHeight, p.z); }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            float vx = l.x / (z * TanHalf * aspect) * 0.5f + 0.5f, vy = l.y / (z * TanHalf) * 0.5f + 0.5f;
            return new Vector3(vx * pixelWidth, vy * pixelHeight, l.z);
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new Shader here, unlike Unity, where Find returns null for a shader
        /// it does not know.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public Vector4 lightmapTilingOffset = new Vector4(1, 1, 0, 0);
        bool instanced;
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
        public Vector4[] tangents = new Vector4[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        public Vector2[] uv1 { get { return uv2; } set { uv2 = value; } }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// The getter hands back the shared mesh itself, unlike Unity, where reading mesh makes a
        /// per-object copy of sharedMesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class ParticleEmitter : Component
    {
        public float minEmission = 50f, maxEmission = 50f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class Animator : Behaviour { }

    public enum EventType { Repaint = 7 }

    public class Event
    {
        public EventType type;
        public static Event current { get; internal set; }
    }

    public class GUIStyle { }

    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        public static int depth;
        static Vector2? click, pendingClick;

        public static void Click(Vector2 screenPos) { pendingClick = screenPos; }

        internal static void BeginPass()
        {
            drawn.Clear();
            click = pendingClick; pendingClick = null;
            Event.current = new Event { type = EventType.Repaint };
        }
        internal static void EndPass() { click = null; Event.current = null; }
        internal static void Reset() { drawn.Clear(); click = pendingClick = null; depth = 0; Event.current = null; }

        static string Name(Object o) { return o == null ? "null" : o.name; }
        public static void DrawTexture(Rect position, Texture image) { drawn.Add("DrawTexture " + position + " " + Name(image)); }
        public static void Box(Rect position, string text) { drawn.Add("Box " + position + " " + text); }
        public static void Label(Rect position, string text) { drawn.Add("Label " + position + " " + text); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
        public static bool Button(Rect position, string text)
        {
            bool hit = click.HasValue && position.Contains(click.Value);
            drawn.Add("Button " + position + " " + text + (hit ? " (clicked)" : ""));
            if (hit) click = null;
            return hit;
        }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
        {
            GUI.drawn.Add("Graphics.DrawTexture " + screenRect + " " + (texture == null ? "null" : texture.name) + " source " + sourceRect);
        }
    }
}
