// Stand-in for UnityEngine.AssetBundle (+ requests), Caching, Cache, CachedAssetBundle and Hash128: bundles hold asset names (and, for a zip, their bytes); assets are blank placeholders.
// A prefab asset that the start's prefab table knows (Host.PrefabBuilder, asked with the asset's path in the bundle) is built as it holds it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();

        // Asset path (lower case, as Unity lists them) -> its bytes, or null when the bundle only names it.
        readonly Dictionary<string, byte[]> assets = new Dictionary<string, byte[]>();

        // A bundle's bytes are read as a zip archive (each entry an asset) or else as text, one asset path per line.
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            var bundle = new AssetBundle();
            try
            {
                using var zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read);
                foreach (var entry in zip.Entries.Where(e => e.Name.Length > 0))
                {
                    using var data = new MemoryStream();
                    using (var stream = entry.Open()) stream.CopyTo(data);
                    bundle.assets[entry.FullName.ToLowerInvariant()] = data.ToArray();
                }
            }
            catch (InvalidDataException)
            {
                // Any bytes that are not a zip archive are read as an asset list, so a bundle is
                // always returned, where Unity's LoadFromMemory gives null for data that is not a
                // bundle.
                foreach (var line in Encoding.UTF8.GetString(binary).Split('\n'))
                    if (line.Trim().Length > 0) bundle.assets[line.Trim().ToLowerInvariant()] = null;
            }
            loaded.Add(bundle);
            return bundle;
        }

        public string[] GetAllAssetNames() => assets.Keys.ToArray();

        public Object LoadAsset(string name) => LoadAsset(name, null);
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

        public Object LoadAsset(string name, Type type)
        {
            string path = Find(name);
            if (path == null) return null;
            type = type ?? TypeOf(path);
            return Host.BuiltPrefab(path, type) ?? Placeholder(type, Path.GetFileNameWithoutExtension(path), assets[path]);
        }

        public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, null);
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var request = new AssetBundleRequest { asset = LoadAsset(name, type) };
            // The request is already done when it is returned, with its asset set, while Unity
            // completes it on a later frame.
            request.isDone = true;
            return request;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            // The flag is ignored: objects already loaded from the bundle stay alive, which
            // Unity's Unload(true) would destroy.
            loaded.Remove(this);
            assets.Clear();
        }

        // Unity finds an asset by its full path or by its file name, with or without extension, ignoring case.
        string Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string key = name.ToLowerInvariant();
            if (assets.ContainsKey(key)) return key;
            return assets.Keys.FirstOrDefault(p => Path.GetFileName(p) == key || Path.GetFileNameWithoutExtension(p) == key);
        }

        // An asset's main object type follows its file extension.
        static Type TypeOf(string path)
        {
            switch (Path.GetExtension(path))
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": case ".bmp": case ".gif": case ".tif": case ".exr":
                    return typeof(Texture2D);
                case ".wav": case ".mp3": case ".ogg": case ".aif": case ".aiff":
                    return typeof(AudioClip);
                case ".txt": case ".json": case ".bytes": case ".csv": case ".xml": case ".html": case ".htm": case ".yaml":
                    return typeof(TextAsset);
                case ".mat": return typeof(Material);
                case ".controller": return typeof(RuntimeAnimatorController);
                case ".overridecontroller": return typeof(AnimatorOverrideController);
                case ".ttf": case ".otf": return typeof(Font);
                case ".shader": return typeof(Shader);
                case ".rendertexture": return typeof(RenderTexture);
                default: return typeof(GameObject);
            }
        }

        internal static Object Placeholder(Type type, string name, byte[] data)
        {
            if (type == typeof(TextAsset))
                return new TextAsset(data ?? new byte[0]) { name = name };
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                var texture = new Texture2D(2, 2) { name = name };
                if (data != null) texture.LoadImage(data);
                return texture;
            }
            if (type == typeof(Sprite))
            {
                var texture = (Texture2D)Placeholder(typeof(Texture2D), name, data);
                var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name, asset: true);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, asset: true).AddComponent(type);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var so = ScriptableObject.CreateInstance(type);
                if (data != null) JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(data), so);
                so.name = name;
                return so;
            }
            if (type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public struct Hash128 : IEquatable<Hash128>
    {
        readonly ulong high, low;

        public Hash128(ulong u64_0, ulong u64_1) { low = u64_0; high = u64_1; }

        // 32 hex digits, read and written in the same order.
        public static Hash128 Parse(string hashString)
        {
            string hex = (hashString ?? "").Trim();
            if (hex.Length > 32) hex = hex.Substring(0, 32);
            hex = hex.PadRight(32, '0');
            try
            {
                return new Hash128(Convert.ToUInt64(hex.Substring(0, 16), 16), Convert.ToUInt64(hex.Substring(16, 16), 16));
            }
            catch (FormatException) { return new Hash128(); }
        }

        public override string ToString() => low.ToString("x16") + high.ToString("x16");
        public bool Equals(Hash128 other) => high == other.high && low == other.low;
        public override bool Equals(object obj) => obj is Hash128 other && Equals(other);
        public override int GetHashCode() => (low ^ high).GetHashCode();
    }

    public struct CachedAssetBundle
    {
        public CachedAssetBundle(string name, Hash128 hash) { this.name = name; this.hash = hash; }
        public string name { get; set; }
        public Hash128 hash { get; set; }
    }

    public struct Cache
    {
        public string path { get; internal set; }
    }

    // The bundle cache: a folder under persistentDataPath holding <bundle name>/<hash>/__data.
    public static class Caching
    {
        const string DataFile = "__data";

        static string Root => Path.Combine(Application.persistentDataPath, "UnityCache", "Shared");

        public static bool ready => true;
        public static int cacheCount => 1;
        public static Cache GetCacheAt(int cacheIndex)
        {
            Directory.CreateDirectory(Root);
            return new Cache { path = Root };
        }

        static string VersionFolder(string name, Hash128 hash) => Path.Combine(Root, name, hash.ToString());

        public static bool IsVersionCached(CachedAssetBundle cachedBundle) =>
            File.Exists(Path.Combine(VersionFolder(cachedBundle.name, cachedBundle.hash), DataFile));

        public static bool ClearCachedVersion(string assetBundleName, Hash128 hash)
        {
            string folder = VersionFolder(assetBundleName, hash);
            if (!Directory.Exists(folder)) return false;
            Directory.Delete(folder, true);
            return true;
        }

        public static bool ClearOtherCachedVersions(string assetBundleName, Hash128 hash)
        {
            string folder = Path.Combine(Root, assetBundleName);
            if (!Directory.Exists(folder)) return false;
            foreach (var version in Directory.GetDirectories(folder))
                if (Path.GetFileName(version) != hash.ToString()) Directory.Delete(version, true);
            return true;
        }

        public static bool ClearAllCachedVersions(string assetBundleName)
        {
            string folder = Path.Combine(Root, assetBundleName);
            if (!Directory.Exists(folder)) return false;
            Directory.Delete(folder, true);
            return true;
        }

        public static void GetCachedVersions(string assetBundleName, List<Hash128> outCachedVersions)
        {
            outCachedVersions.Clear();
            string folder = Path.Combine(Root, assetBundleName);
            if (!Directory.Exists(folder)) return;
            foreach (var version in Directory.GetDirectories(folder))
                if (File.Exists(Path.Combine(version, DataFile))) outCachedVersions.Add(Hash128.Parse(Path.GetFileName(version)));
        }

        public static bool ClearCache()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
            return true;
        }

        internal static byte[] ReadCached(CachedAssetBundle cachedBundle)
        {
            string file = Path.Combine(VersionFolder(cachedBundle.name, cachedBundle.hash), DataFile);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        internal static void Store(CachedAssetBundle cachedBundle, byte[] bytes)
        {
            string folder = VersionFolder(cachedBundle.name, cachedBundle.hash);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, DataFile), bytes);
        }
    }
}
