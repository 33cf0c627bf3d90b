// Stand-in for the Unity engine: Resources, TextAsset, asset requests and AssetBundle, all read from plain files.
// Resources.Load("a/b") reads <RootPath>/a/b.<ext>: text -> TextAsset, .prefab -> GameObject template (see Prefab.cs),
// images -> blank Texture2D of the image's size, .mat -> Material, audio -> AudioClip. An AssetBundle is a folder of such files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this(string.Empty) { }

        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty); }

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public byte[] bytes { get { return m_Bytes; } }

        public string text
        {
            get
            {
                bool bom = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF;
                return bom ? Encoding.UTF8.GetString(m_Bytes, 3, m_Bytes.Length - 3) : Encoding.UTF8.GetString(m_Bytes);
            }
        }

        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset) { this.asset = asset; }

        public Object asset { get; private set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; }

        public AssetBundle assetBundle { get; private set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) { this.asset = asset; }

        public Object asset { get; private set; }
        public Object[] allAssets { get { return asset == null ? new Object[0] : new[] { asset }; } }
    }

    public static class Resources
    {
        static string s_RootPath;

        /// <summary>
        /// Folder that Resources.Load reads; by default 004_Assets/Resources of the checkout holding Mc.sln
        /// (found from the current directory or the program's folder). The host may set another.
        /// </summary>
        public static string RootPath
        {
            get { return s_RootPath ?? (s_RootPath = DefaultRoot()); }
            set { s_RootPath = value; }
        }

        static string DefaultRoot()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "Mc.sln"))) return Path.Combine(dir.FullName, "004_Assets", "Resources");
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = AssetFiles.Find(RootPath, path, systemTypeInstance);
            return file == null ? null : AssetFiles.Load(file, systemTypeInstance);
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = AssetFiles.FindDirectory(RootPath, path);
            if (dir == null) return new Object[0];
            return AssetFiles.FilesOfType(dir, systemTypeInstance)
                .Select(f => AssetFiles.Load(f, systemTypeInstance))
                .Where(o => o != null)
                .ToArray();
        }

        /// <summary>
        /// Loads at once, before the request is returned, so asset is already set, unlike Unity,
        /// which loads in the background and fills asset only once the request is done.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest(Load(path)); }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest(Load<T>(path)); }

        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }

        /// <summary>
        /// Returns a new operation and frees nothing in this stub, unlike Unity, which unloads
        /// assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        /// <summary>
        /// An empty body in this stub, so the asset stays cached and usable, unlike Unity, which
        /// unloads the asset's data from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class AssetBundle : Object
    {
        readonly string m_Folder;
        readonly string m_ManifestText;

        AssetBundle(string folder, string manifestText)
        {
            m_Folder = folder;
            m_ManifestText = manifestText;
            name = Path.GetFileName(folder);
        }

        /// <summary>A folder of asset files; a plain file is read as a manifest bundle (one bundle name a line).</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (Directory.Exists(path)) return new AssetBundle(path, null);
            if (File.Exists(path)) return new AssetBundle(path, File.ReadAllText(path));
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object LoadAsset(string name, Type type)
        {
            if (m_ManifestText != null)
            {
                return typeof(AssetBundleManifest).IsAssignableFrom(type) || type == typeof(Object) ? new AssetBundleManifest(m_ManifestText) : null;
            }
            string stem = Path.GetFileNameWithoutExtension(name);
            bool hasExt = Path.HasExtension(name);
            string file = AssetFiles.FilesOfType(m_Folder, type).FirstOrDefault(f => hasExt
                ? string.Equals(Path.GetFileName(f), Path.GetFileName(name), StringComparison.OrdinalIgnoreCase)
                : string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase));
            return file == null ? null : AssetFiles.Load(file, type);
        }

        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(LoadAsset(name)); }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return new AssetBundleRequest(LoadAsset<T>(name)); }

        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(LoadAsset(name, type)); }

        public string[] GetAllAssetNames()
        {
            if (m_ManifestText != null) return new[] { "assetbundlemanifest" };
            return Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(m_Folder, f).Replace('\\', '/').ToLowerInvariant())
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToArray();
        }

        public bool Contains(string name) { return LoadAsset(name) != null; }

        /// <summary>
        /// The argument is ignored and only m_Destroyed is set, unlike Unity, where passing true
        /// also destroys the objects already loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }

    /// <summary>Bundle list and hashes, read from a text file: "name" or "name hash" a line.</summary>
    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, Hash128> m_Bundles = new Dictionary<string, Hash128>();

        internal AssetBundleManifest(string text)
        {
            name = "AssetBundleManifest";
            foreach (var line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                m_Bundles[parts[0]] = parts.Length > 1 ? Hash128.Parse(parts[1]) : Hash128.Compute(parts[0]);
            }
        }

        public string[] GetAllAssetBundles() { return m_Bundles.Keys.ToArray(); }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Hash128 h;
            return m_Bundles.TryGetValue(assetBundleName, out h) ? h : default(Hash128);
        }

        /// <summary>
        /// Always empty in this stub, unlike Unity, which returns the bundle's dependencies as
        /// recorded in the manifest.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
    }

    public struct Hash128 : IEquatable<Hash128>
    {
        readonly ulong m_Hi;
        readonly ulong m_Lo;

        Hash128(ulong hi, ulong lo)
        {
            m_Hi = hi;
            m_Lo = lo;
        }

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3) : this(((ulong)u32_0 << 32) | u32_1, ((ulong)u32_2 << 32) | u32_3) { }

        public bool isValid { get { return m_Hi != 0 || m_Lo != 0; } }

        public static Hash128 Parse(string hashString)
        {
            string s = (hashString ?? string.Empty).PadRight(32, '0');
            return new Hash128(Convert.ToUInt64(s.Substring(0, 16), 16), Convert.ToUInt64(s.Substring(16, 16), 16));
        }

        /// <summary>
        /// Hashes the UTF-8 bytes with MD5, so the values differ from those Unity's Compute gives
        /// for the same string.
        /// </summary>
        public static Hash128 Compute(string data)
        {
            byte[] md5 = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(data));
            return new Hash128(BitConverter.ToUInt64(md5, 0), BitConverter.ToUInt64(md5, 8));
        }

        public override string ToString() { return m_Hi.ToString("x16") + m_Lo.ToString("x16"); }
        public bool Equals(Hash128 other) { return m_Hi == other.m_Hi && m_Lo == other.m_Lo; }
        public override bool Equals(object obj) { return obj is Hash128 h && Equals(h); }
        public override int GetHashCode() { return m_Hi.GetHashCode() ^ m_Lo.GetHashCode(); }
        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
    }

    /// <summary>Finds asset files by Unity path (case-insensitive fallback) and loads them once (cached by file).</summary>
    internal static class AssetFiles
    {
        static readonly string[] s_Text = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly string[] s_Image = { ".png", ".jpg", ".jpeg", ".tga" };
        static readonly string[] s_Audio = { ".mp3", ".ogg", ".wav" };
        static readonly string[] s_Prefab = { ".prefab" };
        static readonly string[] s_Material = { ".mat" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        static string[] Extensions(Type type)
        {
            if (type == typeof(Object)) return s_Prefab.Concat(s_Text).Concat(s_Image).Concat(s_Material).Concat(s_Audio).ToArray();
            if (typeof(TextAsset).IsAssignableFrom(type)) return s_Text;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return s_Prefab;
            if (type.IsAssignableFrom(typeof(Texture2D))) return s_Image;
            if (typeof(Material).IsAssignableFrom(type)) return s_Material;
            if (typeof(AudioClip).IsAssignableFrom(type)) return s_Audio;
            return new string[0];
        }

        public static string Find(string root, string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string dir = FindDirectory(root, Path.GetDirectoryName(path.Replace('\\', '/')));
            if (dir == null) return null;
            string stem = Path.GetFileName(path);
            foreach (var ext in Extensions(type))
            {
                string exact = Path.Combine(dir, stem + ext);
                if (File.Exists(exact)) return exact;
            }
            var exts = Extensions(type);
            return Directory.GetFiles(dir)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase))
                .Where(f => exts.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => Array.IndexOf(exts, Path.GetExtension(f).ToLowerInvariant()))
                .FirstOrDefault();
        }

        public static string FindDirectory(string root, string relative)
        {
            string dir = root;
            if (!Directory.Exists(dir)) return null;
            foreach (var part in (relative ?? string.Empty).Replace('\\', '/').Split('/').Where(p => p.Length > 0))
            {
                string next = Path.Combine(dir, part);
                if (!Directory.Exists(next))
                {
                    next = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                    if (next == null) return null;
                }
                dir = next;
            }
            return dir;
        }

        public static IEnumerable<string> FilesOfType(string dir, Type type)
        {
            var exts = Extensions(type);
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Where(f => exts.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal);
        }

        public static Object Load(string file, Type type)
        {
            Object asset;
            string key = Path.GetFullPath(file);
            if (!s_Cache.TryGetValue(key, out asset) || asset == null)
            {
                asset = Read(file);
                s_Cache[key] = asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        static Object Read(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            if (s_Text.Contains(ext)) return new TextAsset(File.ReadAllBytes(file)) { name = name };
            if (s_Prefab.Contains(ext)) return PrefabParser.Parse(File.ReadAllText(file), name, file);
            if (s_Image.Contains(ext))
            {
                var tex = new Texture2D(8, 8) { name = name };
                tex.LoadImage(File.ReadAllBytes(file));
                return tex;
            }
            if (s_Material.Contains(ext)) return ReadMaterial(file, name);
            // The clip holds no audio data and its length is fixed at 1 second, unlike Unity,
            // where length is the clip's real duration.
            if (s_Audio.Contains(ext)) return new AudioClip { name = name, length = 1f };
            return null;
        }

        /// <summary>A material file holds optional "shader=", "color=r,g,b[,a]" and "mainTexture=Resources/path" lines.</summary>
        static Material ReadMaterial(string file, string name)
        {
            var lines = new Dictionary<string, string>();
            foreach (var pair in File.ReadAllLines(file).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2))
            {
                lines[pair[0].Trim()] = pair[1].Trim();
            }
            string shader;
            var mat = new Material(Shader.Find(lines.TryGetValue("shader", out shader) ? shader : "Standard")) { name = name };
            string value;
            if (lines.TryGetValue("color", out value)) mat.color = (Color)PrefabParser.Convert(value, typeof(Color));
            if (lines.TryGetValue("mainTexture", out value)) mat.mainTexture = Resources.Load<Texture>(value);
            return mat;
        }
    }
}
