// Stand-in for UnityEngine rendering (Renderer family, Material, Shader, Mesh, MeshFilter, Sprite, Font, TextMesh, Light, RenderSettings, ColorUtility, Gizmos): state holders, nothing drawn.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
}

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader carrying that name, whereas Unity's Shader.Find returns null
        /// for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();

        // A copy made by Instantiate starts with its own copy of its original's properties.
        Dictionary<string, object> Properties()
        {
            if (ClaimState()) properties = new Dictionary<string, object>(properties);
            return properties;
        }

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            foreach (var p in source.Properties()) properties[p.Key] = p.Value;
        }
        // A placeholder material (as Resources or a bundle gives) uses the standard shader.
        Material() : this(Shader.Find("Standard")) { }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        T Get<T>(string name, T fallback) => Properties().TryGetValue(name, out object value) && value is T t ? t : fallback;

        public void SetColor(string name, Color value) { Properties()[name] = value; }
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetTexture(string name, Texture value) { Properties()[name] = value; }
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetFloat(string name, float value) { Properties()[name] = value; }
        public void SetVector(string name, Vector4 value) { Properties()[name] = value; }
        public void SetMatrix(string name, Matrix4x4 value) { Properties()[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { Properties()[name + "_ST_offset"] = value; }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public Rendering.LightProbeUsage lightProbeUsage { get; set; } = Rendering.LightProbeUsage.BlendProbes;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; } = Rendering.ReflectionProbeUsage.BlendProbes;
        public bool allowOcclusionWhenDynamic { get; set; } = true;

        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set { shared = new[] { value }; instanced = false; }
        }


        // As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get { Instance(); return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); instanced = false; }
        }

        // A copy made by Instantiate shares its original's materials until it reads material(s) itself.
        internal virtual void OwnState() { instanced = false; }

        void Instance()
        {
            if (ClaimState()) OwnState();
            if (instanced) return;
            if (shared.Length == 0) shared = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
            for (int i = 0; i < shared.Length; i++)
                if (shared[i] != null) shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
            instanced = true;
        }

        // A renderer's box: its mesh's bounds moved into the world, else a point at the object's position.
        public Bounds bounds
        {
            get
            {
                // Unity moves the mesh's local bounds box into the world and boxes its corners, so
                // for a rotated object its result can be larger than this box built from every
                // vertex. A bounds set by hand on the mesh is also ignored here, where Unity would
                // use it.
                Mesh mesh = LocalMesh();
                if (mesh == null || mesh.vertexCount == 0) return new Bounds(transform.position, Vector3.zero);
                var world = transform.localToWorldMatrix;
                var box = new Bounds(world.MultiplyPoint(mesh.vertices[0]), Vector3.zero);
                foreach (var v in mesh.vertices) box.Encapsulate(world.MultiplyPoint(v));
                return box;
            }
        }

        internal virtual Mesh LocalMesh() => GetComponent<MeshFilter>()?.sharedMesh;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        // Nothing is drawn, so a blend shape's weight has no effect.
        public void SetBlendShapeWeight(int index, float value) { }
        internal override Mesh LocalMesh() => sharedMesh;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        internal override void OwnState() { base.OwnState(); points = (Vector3[])points.Clone(); }

        Vector3[] Points()
        {
            if (ClaimState()) OwnState();
            return points;
        }

        public int positionCount
        {
            get => Points().Length;
            set { Points(); Array.Resize(ref points, Math.Max(0, value)); }
        }

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void SetPosition(int index, Vector3 position) { Points()[index] = position; }
        public Vector3 GetPosition(int index) => Points()[index];
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];

        public Vector3[] vertices { get => (Vector3[])vertexArray.Clone(); set { vertexArray = (Vector3[])value.Clone(); bounds = Around(vertexArray); } }
        public int vertexCount => vertexArray.Length;
        // As in Unity, the box around the vertices, recalculated when they are set.
        public Bounds bounds { get; set; }
        static Bounds Around(Vector3[] points)
        {
            var box = new Bounds(points.Length > 0 ? points[0] : Vector3.zero, Vector3.zero);
            foreach (var point in points) box.Encapsulate(point);
            return box;
        }
        /// <summary>
        /// Unlike vertices, these arrays are stored and returned as given, so editing a returned
        /// array changes the mesh in place. In Unity each read of triangles, normals, uv or colors
        /// gives a fresh copy, and each write copies the array in.
        /// </summary>
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];

        // Each vertex normal is the normalised sum of the normals of the triangles that use it.
        public void RecalculateNormals()
        {
            var sums = new Vector3[vertexArray.Length];
            for (int t = 0; t + 2 < triangles.Length; t += 3)
            {
                int a = triangles[t], b = triangles[t + 1], c = triangles[t + 2];
                Vector3 n = Vector3.Cross(vertexArray[b] - vertexArray[a], vertexArray[c] - vertexArray[a]);
                sums[a] += n; sums[b] += n; sums[c] += n;
            }
            for (int i = 0; i < sums.Length; i++) sums[i] = sums[i].normalized;
            normals = sums;
        }
    }

    public class MeshFilter : Component
    {
        Mesh own;

        public Mesh sharedMesh { get; set; }

        // As in Unity, reading mesh gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (ClaimState()) own = null;
                if (own == null || own != sharedMesh)
                {
                    own = new Mesh { name = sharedMesh != null ? sharedMesh.name + " Instance" : "" };
                    if (sharedMesh != null)
                    {
                        // Only vertices get a new array here; triangles, normals, uv and both
                        // colour arrays are the shared mesh's own arrays, so changing one in place
                        // also changes the shared mesh. Bounds are recalculated from the vertices
                        // rather than carried over. Unity copies all of this data into the
                        // instance.
                        own.vertices = sharedMesh.vertices; own.triangles = sharedMesh.triangles; own.normals = sharedMesh.normals;
                        own.uv = sharedMesh.uv; own.colors = sharedMesh.colors; own.colors32 = sharedMesh.colors32;
                    }
                    sharedMesh = own;
                }
                return own;
            }
            set { own = value; sharedMesh = value; }
        }
    }

    public class Sprite : Object
    {
        // A placeholder sprite (as Resources or a bundle gives) shows a blank 2x2 texture.
        Sprite()
        {
            texture = new Texture2D(2, 2);
            rect = new Rect(0, 0, 2, 2);
            pivot = new Vector2(1, 1);
            pixelsPerUnit = 100f;
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public Bounds bounds => new Bounds(
            new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));

        // pivot is given relative to the rect (0..1) and kept in pixels, as Unity reports it.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite
            {
                name = texture != null ? texture.name : "",
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit
            };
        }
    }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public class Font : Object
    {
        // A font without glyph tables: it is dynamic, but no character's metrics are known.
        public bool dynamic => true;
        public Material material { get; set; }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo { index = ch, size = size };
            return false;
        }
    }

    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

    public class TextMesh : Component
    {
        public string text { get; set; } = "Hello World";
        public Font font { get; set; }
        public float characterSize { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class ColorUtility
    {
        // "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a colour name, as Unity reads HTML colours.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            if (string.IsNullOrEmpty(htmlString)) return false;
            if (htmlString[0] != '#')
            {
                switch (htmlString.ToLowerInvariant())
                {
                    case "red": color = Color.red; return true;
                    case "cyan": color = Color.cyan; return true;
                    case "blue": color = Color.blue; return true;
                    case "darkblue": color = new Color(0, 0, 160 / 255f, 1); return true;
                    case "lightblue": color = new Color(173 / 255f, 216 / 255f, 230 / 255f, 1); return true;
                    case "purple": color = new Color(128 / 255f, 0, 128 / 255f, 1); return true;
                    case "yellow": color = new Color(1, 1, 0, 1); return true;
                    case "lime": color = Color.green; return true;
                    case "fuchsia": case "magenta": color = Color.magenta; return true;
                    case "white": color = Color.white; return true;
                    case "silver": color = new Color(192 / 255f, 192 / 255f, 192 / 255f, 1); return true;
                    case "grey": case "gray": color = new Color(128 / 255f, 128 / 255f, 128 / 255f, 1); return true;
                    case "black": color = Color.black; return true;
                    case "orange": color = new Color(1, 165 / 255f, 0, 1); return true;
                    case "brown": color = new Color(165 / 255f, 42 / 255f, 42 / 255f, 1); return true;
                    case "maroon": color = new Color(128 / 255f, 0, 0, 1); return true;
                    case "green": color = new Color(0, 128 / 255f, 0, 1); return true;
                    case "olive": color = new Color(128 / 255f, 128 / 255f, 0, 1); return true;
                    case "navy": color = new Color(0, 0, 128 / 255f, 1); return true;
                    case "teal": color = new Color(0, 128 / 255f, 128 / 255f, 1); return true;
                    case "aqua": color = Color.cyan; return true;
                    default: return false;
                }
            }
            string hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var expanded = new char[hex.Length * 2];
                for (int i = 0; i < hex.Length; i++) expanded[2 * i] = expanded[2 * i + 1] = hex[i];
                hex = new string(expanded);
            }
            if (hex.Length != 6 && hex.Length != 8) return false;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value)) return false;
            if (hex.Length == 6) value = value << 8 | 0xFF;
            color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            return true;
        }

        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
        }

        public static string ToHtmlStringRGBA(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + c.a.ToString("X2");
        }
    }

    // Gizmos are drawn only in the editor's scene view; the stand-in keeps the colour and draws nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
