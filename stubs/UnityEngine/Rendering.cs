// Stand-in for the Unity engine: cameras, colliders and physics ray casts (computed for real), and renderers, materials,
// textures, lights, text meshes and audio, which hold their values and draw or play nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        static readonly List<Camera> s_Cameras = new List<Camera>();

        public Camera() { s_Cameras.Add(this); }

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        /// <summary>
        /// Always the Screen width over the Screen height, with no setter, unlike Unity, where
        /// aspect can be set and follows the camera's pixel rect. A set targetTexture is ignored
        /// here, and so it is for pixelWidth and pixelHeight below, and by every viewport and
        /// screen conversion in this class.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        static IEnumerable<Camera> Live()
        {
            s_Cameras.RemoveAll(c => c.m_Destroyed);
            return s_Cameras.Where(c => c.m_GameObject != null && c.enabled && c.m_GameObject.activeInHierarchy).OrderBy(c => c.depth);
        }

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main { get { return Live().FirstOrDefault(c => c.m_GameObject.CompareTag("MainCamera")); } }
        /// <summary>
        /// Same as main, unlike Unity, where Camera.current is the camera that is rendering at that
        /// moment and null outside rendering.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Live().ToArray(); } }
        public static int allCamerasCount { get { return Live().Count(); } }

        /// <summary>
        /// Renders nothing in this stub, and targetTexture is not written.
        /// </summary>
        public void Render() { }

        Vector2 HalfExtents(float distance)
        {
            float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
            return new Vector2(halfH * aspect, halfH);
        }

        /// <summary>Screen pixels (z = distance in front of the camera) to a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(position.z);
            var local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        /// <summary>World point to screen pixels; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            Vector2 half = HalfExtents(local.z);
            float hx = half.x == 0f ? 1f : half.x, hy = half.y == 0f ? 1f : half.y;
            return new Vector3((local.x / hx + 1f) * 0.5f, (local.y / hy + 1f) * 0.5f, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic) return new Ray(near, transform.forward);
            return new Ray(near, near - transform.position);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
    }

    public abstract class Collider : Component
    {
        static readonly List<Collider> s_Colliders = new List<Collider>();
        [SerializeField] bool m_Enabled = true;

        protected Collider() { s_Colliders.Add(this); }

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }

        /// <summary>World-space axis-aligned bounds.</summary>
        public abstract Bounds bounds { get; }

        /// <summary>Casts a world ray against this collider.</summary>
        public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);

        internal static IEnumerable<Collider> Live()
        {
            s_Colliders.RemoveAll(c => c.m_Destroyed);
            return s_Colliders.Where(c => c.m_Enabled && c.m_GameObject != null && c.m_GameObject.activeInHierarchy).ToArray();
        }

        /// <summary>Ray test against a box given in the collider's local space (handles rotation and scale).</summary>
        protected bool RaycastLocalBox(Vector3 center, Vector3 size, Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            float distLocal;
            if (d.sqrMagnitude < 1E-20f || !new Bounds(center, size).IntersectRay(new Ray(o, d), out distLocal)) return false;
            Vector3 pointWorld = t.TransformPoint(o + d.normalized * distLocal);
            float dist = Vector3.Distance(ray.origin, pointWorld);
            if (dist > maxDistance) return false;
            Vector3 lp = o + d.normalized * distLocal - center;
            Vector3 n = Vector3.zero;
            float best = -1f;
            for (int i = 0; i < 3; i++)
            {
                float f = size[i] == 0f ? 0f : Mathf.Abs(lp[i]) / (size[i] * 0.5f);
                if (f > best)
                {
                    best = f;
                    n = Vector3.zero;
                    n[i] = Mathf.Sign(lp[i]);
                }
            }
            hit = new RaycastHit { collider = this, point = pointWorld, distance = dist, normal = t.TransformDirection(n).normalized };
            return true;
        }

        protected Bounds WorldBoundsOfLocalBox(Vector3 center, Vector3 size)
        {
            Transform t = transform;
            var b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                b.Encapsulate(t.TransformPoint(center + Vector3.Scale(corner, size)));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds { get { return WorldBoundsOfLocalBox(center, size); } }

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return RaycastLocalBox(center, size, ray, out hitInfo, maxDistance);
        }
    }

    /// <summary>Mesh collider: tested as the box of its mesh bounds.</summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        Bounds Local { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one); } }

        public override Bounds bounds { get { return WorldBoundsOfLocalBox(Local.center, Local.size); } }

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return RaycastLocalBox(Local.center, Local.size, ray, out hitInfo, maxDistance);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        public override Bounds bounds
        {
            get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); }
        }

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            if (disc < 0f) return false;
            float dist = -b - Mathf.Sqrt(disc);
            if (dist < 0f) dist = q <= 0f ? 0f : -b + Mathf.Sqrt(disc);
            if (dist < 0f || dist > maxDistance) return false;
            Vector3 p = ray.GetPoint(dist);
            hitInfo = new RaycastHit { collider = this, point = p, distance = dist, normal = (p - c).normalized };
            return true;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Collider.Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit hit;
                if (c.Raycast(ray, out hit, maxDistance)) hits.Add(hit);
            }
            // Hits are sorted nearest first here, unlike Unity, where the order of RaycastAll
            // results is not guaranteed; Raycast below relies on this order and takes the first
            // entry as the closest hit.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }
    }

    // ---- meshes and renderers ----

    public class Mesh : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
        public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh { name = "Mesh" }); } set { m_Mesh = value; } }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        /// <summary>Slots whose material this renderer owns (instanced on first access of material/materials).</summary>
        bool[] m_Owned = new bool[0];

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { SetSlot0(value); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set
            {
                m_Materials = (Material[])(value ?? new Material[0]).Clone();
                m_Owned = new bool[m_Materials.Length];
            }
        }

        /// <summary>Unity semantics: the first read gives this renderer its own copy, named "... (Instance)".</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) return null;
                Own(0);
                return m_Materials[0];
            }
            set { SetSlot0(value); }
        }

        public Material[] materials
        {
            get
            {
                if (m_Owned.Length != m_Materials.Length) Array.Resize(ref m_Owned, m_Materials.Length);
                for (int i = 0; i < m_Materials.Length; i++) Own(i);
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        void Own(int i)
        {
            if (m_Owned.Length != m_Materials.Length) Array.Resize(ref m_Owned, m_Materials.Length);
            if (m_Owned[i] || m_Materials[i] == null) return;
            m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
            m_Owned[i] = true;
        }

        void SetSlot0(Material value)
        {
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[1];
                m_Owned = new bool[1];
            }
            if (m_Owned.Length != m_Materials.Length) Array.Resize(ref m_Owned, m_Materials.Length);
            m_Materials[0] = value;
            m_Owned[0] = false;
        }

        /// <summary>World bounds of the unit mesh (or the MeshFilter's mesh) under this transform.</summary>
        public Bounds bounds
        {
            get
            {
                var filter = GetComponent<MeshFilter>();
                Bounds local = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                Transform t = transform;
                var b = new Bounds(t.TransformPoint(local.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f);
                    b.Encapsulate(t.TransformPoint(local.center + Vector3.Scale(corner, local.extents)));
                }
                return b;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name gives a Shader, made the first time the name is asked for and reused after
        /// that, unlike Unity, which returns null for a shader it cannot find. Code that checks the
        /// result for null never takes that branch here.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s)) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : string.Empty;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (var p in source.m_Props) m_Props[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        T Get<T>(string key, T fallback)
        {
            object v;
            return m_Props.TryGetValue(key, out v) && v is T t ? t : fallback;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        /// <summary>
        /// True for _Color and _MainTex, and for any other name only once a value has been set on
        /// this material, unlike Unity, which checks the properties that the shader declares.
        /// </summary>
        public bool HasProperty(string name) { return m_Props.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
        public void SetColor(string name, Color value) { m_Props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTexture(string name, Texture value) { m_Props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetFloat(string name, float value) { m_Props[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetInt(string name, int value) { m_Props[name] = value; }
        public int GetInt(string name) { return Get(name, 0); }
        public void SetVector(string name, Vector4 value) { m_Props[name] = value; }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public void SetTextureOffset(string name, Vector2 value) { m_Props[name + "_ST_Offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_Offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { m_Props[name + "_ST_Scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST_Scale", Vector2.one); }
    }

    // ---- textures ----

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, ETC_RGB4 = 34 }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    /// <summary>A pixel buffer: pixels are kept; EncodeToPNG/EncodeToJPG write real (small) images; LoadImage reads the size only.</summary>
    public class Texture2D : Texture
    {
        Color32[] m_Pixels;
        int m_Width;
        int m_Height;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Allocate(width, height);
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

        void Allocate(int w, int h)
        {
            m_Width = Math.Max(1, w);
            m_Height = Math.Max(1, h);
            m_Pixels = Enumerable.Repeat(new Color32(255, 255, 255, 255), m_Width * m_Height).ToArray();
        }

        public TextureFormat format { get; private set; }
        public override int width { get { return m_Width; } set { } }
        public override int height { get { return m_Height; } set { } }

        /// <summary>
        /// Each read makes a new 4x4 texture, unlike Unity, which returns one shared built-in
        /// texture; so two reads are never the same object.
        /// </summary>
        public static Texture2D whiteTexture { get { return new Texture2D(4, 4) { name = "white" }; } }
        public static Texture2D blackTexture
        {
            get
            {
                var t = new Texture2D(4, 4) { name = "black" };
                t.SetPixels(Enumerable.Repeat(Color.black, 16).ToArray());
                return t;
            }
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * m_Width - 0.5f, y = v * m_Height - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            float fx = x - x0, fy = y - y0;
            Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(a, b, fy);
        }

        public Color[] GetPixels() { return m_Pixels.Select(p => (Color)p).ToArray(); }

        public void SetPixels(Color[] colors)
        {
            for (int i = 0; i < m_Pixels.Length && i < colors.Length; i++) m_Pixels[i] = colors[i];
        }

        public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

        public void SetPixels32(Color32[] colors) { Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length)); }

        /// <summary>
        /// Does nothing, unlike Unity, where Apply uploads the pixels to the GPU. Here GetPixel and
        /// the encoders read the kept pixels, so changes show up without it.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public bool Resize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        /// <summary>Reads "screen" pixels: nothing is drawn, so the area is filled with the camera background grey.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, new Color(0.5f, 0.5f, 0.5f, 1f));
            }
        }

        /// <summary>Takes the image size from a PNG or JPEG header; pixels become white.</summary>
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ImageCodec.TryReadSize(data, out w, out h)) return false;
            Allocate(w, h);
            return true;
        }

        public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }

        public byte[] EncodeToPNG() { return ImageCodec.EncodePng(m_Width, m_Height, m_Pixels); }

        public byte[] EncodeToJPG() { return EncodeToJPG(75); }

        /// <summary>
        /// The quality argument is ignored. The result is a greyscale JPEG that keeps only the mean
        /// of each 8x8 block, unlike Unity, which encodes the full colour image at the given
        /// quality.
        /// </summary>
        public byte[] EncodeToJPG(int quality) { return ImageCodec.EncodeJpegGray(m_Width, m_Height, m_Pixels); }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
        public bool Create() { return true; }
        public void Release() { }
    }

    /// <summary>Minimal image files: PNG (RGBA, stored with zlib) and a baseline greyscale JPEG holding each 8x8 block's mean.</summary>
    internal static class ImageCodec
    {
        public static bool TryReadSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) return false;
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        static readonly uint[] s_Crc = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length };
            s.Write(head, 0, 4);
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in body) crc = s_Crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
            crc ^= 0xFFFFFFFFu;
            s.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }, 0, 4);
        }

        public static byte[] EncodePng(int w, int h, Color32[] pixels)
        {
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 p = pixels[y * w + x];
                    raw.Write(new[] { p.r, p.g, p.b, p.a }, 0, 4);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w,
                (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 6, 0, 0, 0 });
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        public static byte[] EncodeJpegGray(int w, int h, Color32[] pixels)
        {
            var o = new MemoryStream();
            Action<byte[]> put = b => o.Write(b, 0, b.Length);
            put(new byte[] { 0xFF, 0xD8 });
            // quantisation table: 8 for DC, 1 elsewhere (AC is never coded)
            var dqt = new byte[] { 0xFF, 0xDB, 0x00, 0x43, 0x00 }.Concat(new byte[] { 8 }).Concat(Enumerable.Repeat((byte)1, 63)).ToArray();
            put(dqt);
            put(new byte[] { 0xFF, 0xC0, 0x00, 0x0B, 0x08, (byte)(h >> 8), (byte)h, (byte)(w >> 8), (byte)w, 0x01, 0x01, 0x11, 0x00 });
            // DC table: categories 0..11, all 4-bit codes; AC table: only EOB, a 1-bit code
            var dcCounts = new byte[16];
            dcCounts[3] = 12;
            put(new byte[] { 0xFF, 0xC4, 0x00, 0x1F, 0x00 }.Concat(dcCounts).Concat(Enumerable.Range(0, 12).Select(i => (byte)i)).ToArray());
            var acCounts = new byte[16];
            acCounts[0] = 1;
            put(new byte[] { 0xFF, 0xC4, 0x00, 0x14, 0x10 }.Concat(acCounts).Concat(new byte[] { 0x00 }).ToArray());
            put(new byte[] { 0xFF, 0xDA, 0x00, 0x08, 0x01, 0x01, 0x00, 0x00, 0x3F, 0x00 });
            int acc = 0, bits = 0, prev = 0;
            Action<int, int> emit = (value, count) =>
            {
                for (int i = count - 1; i >= 0; i--)
                {
                    acc = (acc << 1) | ((value >> i) & 1);
                    if (++bits == 8)
                    {
                        o.WriteByte((byte)acc);
                        if (acc == 0xFF) o.WriteByte(0);
                        acc = bits = 0;
                    }
                }
            };
            for (int by = 0; by < (h + 7) / 8; by++)
            {
                for (int bx = 0; bx < (w + 7) / 8; bx++)
                {
                    float sum = 0f;
                    for (int y = 0; y < 8; y++)
                    {
                        for (int x = 0; x < 8; x++)
                        {
                            Color32 p = pixels[(h - 1 - Math.Min(by * 8 + y, h - 1)) * w + Math.Min(bx * 8 + x, w - 1)];
                            sum += 0.299f * p.r + 0.587f * p.g + 0.114f * p.b;
                        }
                    }
                    int dc = Mathf.RoundToInt(sum / 64f - 128f);
                    int diff = dc - prev;
                    prev = dc;
                    int cat = 0;
                    for (int a = Math.Abs(diff); a > 0; a >>= 1) cat++;
                    emit(cat, 4);
                    if (cat > 0) emit(diff > 0 ? diff : diff + (1 << cat) - 1, cat);
                    emit(0, 1);
                }
            }
            if (bits > 0) emit((1 << (8 - bits)) - 1, 8 - bits);
            put(new byte[] { 0xFF, 0xD9 });
            return o.ToArray();
        }
    }

    // ---- lights, text, audio ----

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int frequency { get; set; } = 44100;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public float time { get; set; }

        /// <summary>
        /// Only sets isPlaying, and only when a clip is assigned, unlike Unity, which plays the
        /// sound. Nothing here advances time or clears isPlaying when a clip would end, so
        /// isPlaying stays true until Pause or Stop is called.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; time = 0f; }
        /// <summary>
        /// Plays nothing in this stub, and isPlaying is left unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
