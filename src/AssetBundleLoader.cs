using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the asset bundles that AssetBundleBanks load outside ABManager's activity set, so one
/// bundle is opened once however many banks ask for it, and frees them all on ForceUnload. The
/// bundles are fetched and cached through ABManager.LoadAssetBundle. It lives on its own object
/// across scenes; the first bank that starts creates it.
/// </summary>
public class AssetBundleLoader : Singleton<AssetBundleLoader>
{
    private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// The bundles the banks have open.
    /// </summary>
    public AssetBundle[] OpenBundles { get { return new List<AssetBundle>(bundles.Values).ToArray(); } }

    /// <summary>
    /// Unloads every bundle the banks opened, with the objects loaded from them.
    /// </summary>
    public void ForceUnload()
    {
        Debug.Log("<assetbundles><loader> - ForceUnload() " + bundles.Count);
        foreach (AssetBundle b in bundles.Values)
        {
            if (b != null)
                b.Unload(true);
        }
        bundles.Clear();
    }

    /// <summary>
    /// Hands the bundle to onLoaded (null when the manifest has no such key), or calls onError when
    /// the download fails or there is no ABManager to fetch it.
    /// </summary>
    IEnumerator LoadBundle(string key, Action<AssetBundle> onLoaded, Action onError)
    {
        // The same key rule as ABManager.LoadAssetBundle, so both name one bundle alike.
        key = key.Replace("*", DataController.lang.ToString().ToLower()).ToLower();

        AssetBundle cached;
        if (bundles.TryGetValue(key, out cached) && cached != null)
        {
            onLoaded(cached);
            yield break;
        }

        ABManager manager = ABManager.GetInstance();
        if (manager == null)
        {
            Debug.LogError("<assetbundles><loader> - No ABManager to load " + key);
            onError();
            yield break;
        }

        bool failed = false;
        AssetBundle loaded = null;
        yield return StartCoroutine(manager.LoadAssetBundle(key, b => loaded = b, () => failed = true));

        if (failed)
        {
            onError();
            yield break;
        }
        if (loaded != null)
            bundles[key] = loaded;
        onLoaded(loaded);
    }

    /// <summary>
    /// A set of bundles loaded together, whose assets are then looked up by the end of their path,
    /// e.g. "/Objects/velociraptor" finds "assets/assetbundle/objects/velociraptor.prefab".
    /// StartLoad begins the download; wait until Loaded or Error, then PreloadAssets.
    /// </summary>
    public class AssetBundleBank
    {
        class Entry
        {
            public AssetBundle bundle;
            public string fullName;
            public UnityEngine.Object data;
        }

        // Keys are the asset paths lowercased and without extension, as in ABManager's index.
        private Dictionary<string, Entry> assets = new Dictionary<string, Entry>();
        private bool loaded, error;
        private float progress;

        public bool Loaded { get { return loaded; } }
        public bool Error { get { return error; } }

        /// <summary>
        /// Share of the bundles handled so far, 0 to 1.
        /// </summary>
        public float Progress { get { return progress; } }

        public void StartLoad(string[] bundleNames)
        {
            loaded = false;
            error = false;
            progress = 0f;
            AssetBundleLoader loader = Instance;
            loader.StartCoroutine(Load(loader, bundleNames));
        }

        IEnumerator Load(AssetBundleLoader loader, string[] bundleNames)
        {
            List<string> names = new List<string>();
            foreach (string n in bundleNames)
            {
                if (!string.IsNullOrEmpty(n) && !names.Contains(n))
                    names.Add(n);
            }

            for (int i = 0; i < names.Count; i++)
            {
                bool failed = false;
                AssetBundle bundle = null;
                yield return loader.StartCoroutine(loader.LoadBundle(names[i], b => bundle = b, () => failed = true));
                if (failed)
                {
                    Debug.LogError("<assetbundles><bank> - Error loading " + names[i]);
                    error = true;
                    yield break;
                }
                if (bundle == null)
                    Debug.LogWarning("<assetbundles><bank> - No bundle " + names[i]);
                else
                    Index(bundle);
                progress = (i + 1f) / names.Count;
            }

            progress = 1f;
            loaded = true;
        }

        void Index(AssetBundle bundle)
        {
            foreach (string f in bundle.GetAllAssetNames())
            {
                string path = System.IO.Path.ChangeExtension(f, null).ToLower();
                if (!assets.ContainsKey(path))
                    assets[path] = new Entry { bundle = bundle, fullName = f };
            }
        }

        /// <summary>
        /// Loads every asset of the loaded bundles, one per frame, so later lookups do not stall.
        /// </summary>
        public IEnumerator PreloadAssets()
        {
            foreach (Entry e in new List<Entry>(assets.Values))
            {
                if (e.data != null)
                    continue;
                AssetBundleRequest request = e.bundle.LoadAssetAsync(e.fullName);
                yield return request;
                e.data = request.asset;
            }
        }

        /// <summary>
        /// The asset of type T whose path ends with path (case-insensitive, at a "/" boundary), or
        /// null. A texture asked for as Sprite comes as a new full-size sprite.
        /// </summary>
        public T GetAsset<T>(string path) where T : UnityEngine.Object
        {
            string end = path.ToLower();
            if (!end.StartsWith("/", StringComparison.Ordinal))
                end = "/" + end;

            foreach (KeyValuePair<string, Entry> pair in assets)
            {
                if (!("/" + pair.Key).EndsWith(end, StringComparison.Ordinal))
                    continue;

                Entry e = pair.Value;
                if (e.data is T)
                    return (T)e.data;

                if (typeof(T) == typeof(Sprite))
                {
                    Texture2D texture = e.data as Texture2D ?? e.bundle.LoadAsset<Texture2D>(e.fullName);
                    if (texture != null)
                    {
                        object sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                        return (T)sprite;
                    }
                }

                T asset = e.bundle.LoadAsset<T>(e.fullName);
                if (asset != null)
                {
                    if (e.data == null)
                        e.data = asset;
                    return asset;
                }
            }
            Debug.Log("<assetbundles><bank> = Asset not found: " + path);
            return null;
        }
    }
}
