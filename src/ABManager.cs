/*
 * Downloads the asset bundles an activity needs, loads every asset in them, and serves those
 * assets by bundle name, by full path or by file name. LoadBundle picks a BundleObject, resets
 * state through Free and starts DownloadAndCache. DownloadAndCache filters the bundle list and
 * calls LoadAssetBundle for each bundle, which leaves its result in the bundle field. It then
 * loads each asset into readyAssets and into the path index assetinfo. Update turns the live
 * request's progress into per-bundle percents. IsDone and GetDownloadProgress let callers poll,
 * and CancelDownload makes the coroutine call Free instead of finishing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Linq;
using System.IO;

public class ABManager : MonoBehaviour
{
    private Dictionary<string, Hash128> bundleVersions;
    /// <summary>
    /// Bundles that BuildIndex walks to rebuild the path index; Free resets it to an empty array.
    /// </summary>
    public AssetBundle[] assetBundles;
    //CACHE
    public class AssetInfo
    {
        public AssetBundle bundle;
        /// <summary>
        /// The asset name exactly as the bundle lists it, which LoadAsset needs; the dictionary key
        /// is a normalised copy.
        /// </summary>
        public string full_name;
        /// <summary>
        /// Stays null until a lookup loads it lazily, then is reused by later lookups of any type.
        /// </summary>
        public UnityEngine.Object data;
        public AssetInfo(AssetBundle bundle, string full_name, UnityEngine.Object data)
        {
            this.bundle = bundle;
            this.full_name = full_name;
            this.data = data;
        }
    }

    /// <summary>
    /// Keyed by lowercase asset path with the extension removed. It is null until BuildIndex or
    /// DownloadAndCache creates it, and AddFileToIndex and GetAssetByPath expect it to exist.
    /// </summary>
    private Dictionary<string, AssetInfo> assetinfo = null;

    /// Adds file index to the app file index singleton, wont overwrite files

    public void AddFileToIndex(string f, AssetBundle bundle, UnityEngine.Object asset)
    {
        // Strips only the extension, so "assets/ui/icon.png" becomes the key "assets/ui/icon".
        string path = Path.ChangeExtension(f, null);
        path = path.ToLower();
        // When two bundles hold the same path, the entry added first is kept together with its
        // bundle reference.
        if (assetinfo.ContainsKey(path)) return; //wont overwrite it
        assetinfo[path] = new AssetInfo(bundle, f, asset);
    }

    public void BuildIndex()
    {
        // Replacing the dictionary drops every cached object, so later lookups load again from the
        // listed bundles.
        assetinfo = new Dictionary<string, AssetInfo>();
        foreach (var x in assetBundles)
        {
            foreach (var f in x.GetAllAssetNames())
                AddFileToIndex(f, x, null);
        }
    }

    public T GetAssetByPath<T>(string path) where T : UnityEngine.Object
    {
        
        // No extension is removed here, so "Assets/UI/Icon" finds the key "assets/ui/icon" but
        // "Assets/UI/Icon.png" does not.
        path = path.ToLower();

        if (!assetinfo.ContainsKey(path))
            return null;

        var b = assetinfo[path];
        // A Sprite request loads and caches the Texture2D, because sprites are built from the
        // texture on each call.
        if (b.data == null)
            b.data = typeof(T) == typeof(Sprite) ? b.bundle.LoadAsset<Texture2D>(b.full_name) : (UnityEngine.Object) b.bundle.LoadAsset<T>(b.full_name);

        // Each call makes a new Sprite covering the whole texture with a centred pivot; the cached
        // texture is not replaced.
        if (typeof(T) == typeof(Sprite))
        {
            Texture2D texture = (Texture2D)b.data;
            Rect rec = new Rect(0, 0, texture.width, texture.height);
            object temp = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f));
            return (T)temp;
        }
        // The cached object is cast as is, so a type other than the one it was first loaded as
        // throws InvalidCastException.
        return (T) b.data;
    }

    public T GetAsset<T>(string name) where T : UnityEngine.Object
    {
        if (assetinfo == null)
            return null;
        name = name.ToLower();
        // The leading slash makes the suffix match a whole path segment: "icon" becomes "/icon",
        // which matches "assets/ui/icon" but not "assets/ui/bigicon".
        if (!name.StartsWith("/", StringComparison.Ordinal))
            name = "/" + name;
        // When several keys end with the name, whichever comes first in dictionary enumeration
        // wins, and that order is not guaranteed.
        foreach(var x in assetinfo)
        {
            if (x.Key.EndsWith(name, StringComparison.Ordinal))  
            {
                AssetInfo  b = x.Value;
                // The load is untyped, so the object is cached in its own type and any T can test
                // it below.
                if (b.data == null)
                    b.data = b.bundle.LoadAsset(b.full_name);

                if (typeof(T) == typeof(Sprite) && b.data is Texture2D)
                {
                    Texture2D texture = (Texture2D)b.data;
                    Rect rec = new Rect(0, 0, texture.width, texture.height);
                    object temp = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f));
                    return (T)temp;
                }
                // A matching key whose object is not a T is passed over, and the search goes on to
                // later keys.
                if (b.data is T)
                    return (T)b.data;
            }
        }
        // Reached when no key ends with the name, or none of the matches holds a T.
        Debug.Log("<assetbundles> = Asset not found: " + name);
        return null;
    }

    private static ABManager instance = null;
    /// <summary>
    /// Set when a load finishes or when LoadBundle finds no bundle; Free clears it.
    /// </summary>
    private bool processComplete;
    /// <summary>
    /// When true, DownloadAndCache clears Unity's whole bundle cache before downloading.
    /// </summary>
    private bool cleanCache = false;
    private BundleObject[] allAssetBundles;
    /// <summary>
    /// Result slot of LoadAssetBundle when it is called without onLoaded. DownloadAndCache reads it
    /// after each load, and Free unloads it with its objects.
    /// </summary>
    private AssetBundle bundle;
    [HideInInspector]
    public List<int> downloadPercents = new List<int>();
    [HideInInspector]
    public int currentBundleIteration = 0;
    //Store the current bundle loading actor.
    private BundleObject bundleToLoad = null;
    /// <summary>
    /// Keyed by the bundle id as built in DownloadAndCache; every getter lowercases its argument
    /// before the lookup.
    /// </summary>
    private Dictionary<string, List<UnityEngine.Object>> readyAssets = new Dictionary<string, List<UnityEngine.Object>>();
    //save loaded AssetBundles to prevent throw an exception "already loaded one with the same name"
    private List<string> downloadedABNames = new List<string>();
    /// <summary>
    /// The request in flight, exposed so Update can read progress and CancelDownload can dispose
    /// it.
    /// </summary>
    private UnityWebRequest www;
    private int downloadProgress = 0;
    public bool IsDone()
    {
        return processComplete;
    }
    public static ABManager GetInstance()
    {
        return ABManager.instance;
    }
    private void Awake()
    {
        //Hardcore free cache.
        iinfo = null;
        // Unity's overloaded bool treats a destroyed instance as absent. A second copy destroys
        // its own GameObject and leaves shared state untouched.
        if (instance && instance != this)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }

        instance = this;

        Free();
        // Every BundleObject asset under this Resources folder; LoadBundle searches them by name.
        allAssetBundles = Resources.LoadAll<BundleObject>("_AssetsBundlesIndex");

        DontDestroyOnLoad(this);

        // Runs once for the surviving instance, after the info file is in Resources.
        CleanUnusedAssetBundles();
    }

    public void Free()
    {
        //Clean last loaded AssetBundle...

        if (AssetBundleLoader.instance)
            AssetBundleLoader.instance.ForceUnload();

        readyAssets.Clear();
        processComplete = false;
        downloadedABNames.Clear();
        // The path index assetinfo is not touched here; DownloadAndCache replaces it on its next
        // run.
        assetBundles = new AssetBundle[0];
        if (bundle != null)
        {
            // Unloading with true also destroys the objects loaded from this bundle, so references
            // to them become invalid.
            bundle.Unload(true);
        }
    }
    
    //Cancelling
    public bool cancelDownload = false;
    Coroutine downloadCoroutine = null;
    public void CancelDownload()
    {
        // Acts only while a download coroutine is running and not yet cancelled; DownloadAndCache
        // reads the flag at its end and calls Free instead of marking the load complete.
        if (downloadCoroutine != null && cancelDownload == false)
        {
            cancelDownload = true;
            if (www != null)
            {
                www.Dispose();
                www = null;
            }
        }
    }

    public bool LoadBundle(string activityId)
    {
        // Any id containing this text is reduced to exactly this text, so all of them use one
        // BundleObject.
        if (activityId.Contains("INTER_LIN_1_Magic_Words"))
            activityId = "INTER_LIN_1_Magic_Words";
        Debug.LogWarning("<assetbundles> - Loading bundles for: " + activityId);
        BundleObject[] loadData = this.allAssetBundles;

        // Free runs before the new load, which resets progress state and drops assets from the
        // previous activity.
        Free();
        downloadPercents.Clear();
        currentBundleIteration = 0;
        // Story bundles are built from the current language and Story.idStory, and each has an
        // empty filter, so FilterBundle keeps all of them.
        if (activityId == "Story")
        {
            this.bundleToLoad = new BundleObject
            {
                assetBundleData = new List<AB>
                {
                    new AB ($"stories/common/{DataController.lang}", "", 0, ""),
                    new AB ("stories/common/all", "", 0, ""),
                    new AB ($"stories/{Story.idStory}/{DataController.lang}", "", 0, ""),
                    new AB ($"stories/{Story.idStory}/all", "", 0, ""),
                    new AB ($"sounds/teacher/letters/{DataController.lang}", "", 0, ""),
                    new AB ($"sounds/teacher/numbers/{DataController.lang}", "", 0, "")
                }
            };
        }
        else
        {
            // Matches the asset name exactly, case included; the first match is used.
            this.bundleToLoad = Array.Find<BundleObject>(loadData, delegate (BundleObject bundle) { return bundle.name == activityId; });
            if (!this.bundleToLoad)
            {
                Debug.LogWarning("<assetbundles> - bundleToLoad not found: " + activityId);
                // Marking the load complete on failure lets a caller polling IsDone stop waiting,
                // and the false return reports the miss.
                processComplete = true;
                return false;
            }
        }
        cancelDownload = false;
        // The handle is kept so CancelDownload can tell whether a download is running.
        downloadCoroutine = StartCoroutine(this.DownloadAndCache());
        return true;
    }

    private bool FilterBundle(AB ab)
    {
        if (ab.filter.Equals(""))
            return true;

        // Tokens are separated by spaces and all of them must pass. For "noncx country_es", the
        // bundle is kept only outside CX mode when COUNTRY_APP is "ES"; unknown tokens are
        // ignored.
        string[] filters = ab.filter.Split(' ');

        foreach (string filter in filters)
        {
            // Repeated spaces give empty tokens, which are skipped.
            if (filter == "")
                continue;
            

            if (filter == "cx")
            {
                if (!DataController.appType.Equals(APPTYPE.CX))
                {
                    Debug.Log("<assetbundles> - not included (not in mode cx) " + ab.bundle);
                    return false;
                }
            }
            else if (filter == "noncx")
            {
                if (DataController.appType.Equals(APPTYPE.CX))
                {
                    Debug.Log("<assetbundles> - not included (in mode cx) " + ab.bundle);
                    return false;
                }
            }
            else if (filter.StartsWith("country_"))
            {
                // A country token also fails when no country is set.
                if (!DataController.instance.HaveCountry() || 
                    WelveLorInfo.COUNTRY_APP != filter.Substring("country_".Length).ToUpper())
                {
                    Debug.Log("<assetbundles> - not included (not in country_) " + ab.bundle);
                    return false;
                }
            }
        }

        return true;
    }

    void Update()
    {
        // Equal counts mean every kept bundle finished. Before any load, both are zero, which also
        // reports 100.
        if (this.currentBundleIteration == downloadPercents.Count)
        {
            downloadProgress = 100;
            return;
        }
        if (www != null)
        {
            downloadPercents[currentBundleIteration] = Mathf.RoundToInt(www.downloadProgress * 100);
            int percent = 0;
            foreach (int p in downloadPercents)
                percent += p;
            // The integer division truncates before rounding: slots [100, 55] give 155 / 2 = 77.
            percent = Mathf.RoundToInt(percent / downloadPercents.Count);
            downloadProgress = percent;
        }
        
    }

    private void HandleConnectionProblem()
    {
    }

    public void CleanUnusedAssetBundles()
    {
        //Clean unused caches
        string platform = BundleUtils.GetRuntimePlatformForAssetBundles();
        // The info file lists each bundle with its current version hash.
        ABInfo info = JsonUtility.FromJson<ABInfo>(Resources.Load<TextAsset>("AssetBundleInfo/" + platform + "/assetBundleInfo.json").text);
        Dictionary<string, Hash128> versions = new Dictionary<string, Hash128>();

        foreach (var item in info.items)
        {
            // Slashes become dashes to match the cache names LoadAssetBundle uses, so
            // "stories/common/all" is stored as "stories-common-all".
            versions[item.assetBundle.Replace("/","-")] = Hash128.Parse(item.versionHashStr);
        }

        for (int i = 0; i < Caching.cacheCount; i++)
        {
            var cache = Caching.GetCacheAt(i);
            if (Directory.Exists(cache.path))
            {
                // Each subfolder of a cache location is named after a cached bundle.
                foreach (var dir in Directory.EnumerateDirectories(cache.path))
                {
                    var bundleId = Path.GetFileName(dir);
                    // A bundle missing from the info file loses every cached version; a listed one
                    // keeps only its current hash.
                    if (!versions.ContainsKey(bundleId))
                    {
                        //Erase cache folder
                        Caching.ClearAllCachedVersions(bundleId);
                    } else
                    {
                        //Erase other versions
                        Caching.ClearOtherCachedVersions(bundleId, versions[bundleId]);
                    }
                    
                    var versios = new List<Hash128>();
                    Caching.GetCachedVersions(Path.GetFileName(dir), versios);
                }
            }
        }
        Debug.Log("<asset bundles> Cleaning Complete");
         
    }

    private Dictionary<string, AbItem> iinfo = null;
    public void LoadInfo()
    {
        // The file is parsed once, until Awake clears iinfo.
        if (iinfo != null) return;

        iinfo = new Dictionary<string, AbItem>();
        // Also sets the platform field, which DownloadAndCache checks for null after calling
        // LoadInfo.
        platform = BundleUtils.GetRuntimePlatformForAssetBundles();
        var ininfo = Resources.Load<TextAsset>("AssetBundleInfo/" + platform + "/assetBundleInfo.json");

        ABInfo info = JsonUtility.FromJson<ABInfo>(ininfo.text);

        foreach (var item in info.items)
        {
            // Keys keep their slashes, unlike the cache names; a repeated bundle name keeps the
            // last entry.
            iinfo[item.assetBundle] = item;
        }


    }
    public string platform;

    //LOAD ASSET BUNDLE
    //otherwise it saves the www results in the attribute "www"
    public IEnumerator LoadAssetBundle(string assetBundleKey, System.Action<AssetBundle> onLoaded, System.Action onError = null, System.Action<UnityWebRequest> onUwr = null)
    {
        // Cleared per call so the flag reflects only this load.
        networkError = false;
        LoadInfo();
        if (assetBundleKey.Contains("*"))
        {
            assetBundleKey = assetBundleKey.Replace("*", DataController.lang.ToString().ToLower());
        }
        assetBundleKey = assetBundleKey.ToLower();
        Debug.Log("<assetbundles> LoadAssetBundle () - assetBundleKey: " + assetBundleKey);

        // For an unknown key, onLoaded receives null or the bundle field is cleared. networkError
        // stays false, so DownloadAndCache only logs a warning and continues.
        if (!iinfo.ContainsKey(assetBundleKey)) {
            Debug.LogWarning("<assetbundles> - Key not found: " + assetBundleKey);
            if (onLoaded != null)
                onLoaded(null);
            else
                bundle = null;
            yield break;
        }

        var ifo = iinfo[assetBundleKey];

        // The address combines the runtime platform and the file name from the info entry.
        var currentPath = $"https://bundles.example/v2.60/{platform}/{ifo.fileName}";

        // The cache name uses dashes like CleanUnusedAssetBundles, and the hash from the info file
        // forces a fresh download when it changes; the crc is checked on download.
        CachedAssetBundle cab = new CachedAssetBundle(assetBundleKey.Replace("/","-"), Hash128.Parse(ifo.versionHashStr));
        // Read before the request, since a retry only makes sense if a cached copy could have been
        // the cause.
        bool wasCached = Caching.IsVersionCached(cab);
        var www = UnityWebRequestAssetBundle.GetAssetBundle(currentPath, cab, ifo.crc);

        // Only the no-callback path exposes the request to Update and CancelDownload.
        if (onLoaded == null)
            this.www = www;
        // onUwr receives every request sent, including the retry.
        if (onUwr != null) onUwr(www);
        // The cached copy is tried first; if it fails and a cached version existed, that version
        // is cleared and the bundle is fetched once more. A second failure is not retried and
        // falls through to the error branch below. A cancelled request is not read or retried.
        yield return www.SendWebRequest();
        if (!(onLoaded == null && cancelDownload) && (www.isNetworkError || www.isHttpError) && wasCached )
        {
            Debug.LogWarning("<assetbundles> - redownloading AssetBundle becasuse of error!");
            Caching.ClearCachedVersion(cab.name, cab.hash);
            www = UnityWebRequestAssetBundle.GetAssetBundle(currentPath, cab, ifo.crc);
            if (onLoaded == null)
                this.www = www;
            if (onUwr != null) onUwr(www);
            yield return www.SendWebRequest();
        }
        if (onLoaded == null && cancelDownload)
        {
            yield break;
        }
        Debug.Log("<assetbundles> = Conection to: " + currentPath);
        // With onError, the error is handed to it and nothing else happens. Without it,
        // networkError is set, so a caller that passed onLoaded receives no callback.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.LogError("<assetbundles> - WWW download had an error:" + www.error);
            Debug.LogError("On: " + assetBundleKey);
            if (onError != null)
            {
                onError();
                yield break;
            }
            else
            {
                networkError = true;
            }
        }
        else
        {
            // GetContent reads the bundle from the finished request.
            AssetBundle b = DownloadHandlerAssetBundle.GetContent(www);
            if (onLoaded == null)
                this.bundle = b;
            else
                onLoaded(b);
        }
    }
    private bool networkError = false;
    //DOWNLOAD AND CACHE
    private IEnumerator DownloadAndCache()
    {
        LoadInfo();

        //Clean cache
        Debug.Log($"<assetbundles> - DownloadAndCache: " + gameObject.GetInstanceID());

        if (cleanCache)
            yield return Caching.ClearCache();
        // Caching must be ready before cached versions can be checked.
        while (!Caching.ready)
        {
            yield return null;
        }
        
        if (platform == null)
        {
            Debug.LogError("<assetbundles> - No Platform for this Runtime App. Check your project settings.");
            yield break;
        }
        if (this.bundleToLoad.ignore) yield break;

        //Filter asset bundles to download

        List<AB> abs = new List<AB>();
        // First pass: keep the filtered bundles and add one progress slot for each.
        foreach(var ab in this.bundleToLoad.assetBundleData)
        {
            if (FilterBundle(ab))
            {
                var id = ab.bundle;
                bool shouldAdd = true;
                // "$country" becomes the lowercase country code, so "sounds/$country/extra" with
                // COUNTRY_APP "ES" becomes "sounds/es/extra". The bundle is kept only if the info
                // file lists that id and a country is set.
                if (id.Contains("$country"))
                {
                    if (DataController.instance.HaveCountry())
                    {
                        id = id.Replace("$country", (WelveLorInfo.COUNTRY_APP.ToLower()));
                        if (!iinfo.ContainsKey(id))
                        {
                            shouldAdd = false;
                            Debug.Log("<assetbundles> - bundle was filtered for country ");
                        }
                    } else
                    {
                        shouldAdd = false;
                    }
                }
                if (shouldAdd)
                {
                    this.downloadPercents.Add(0);
                    abs.Add(new AB(id, ab.variant, ab.version, ab.filter));
                }
            }
        }

        // Each run starts a new path index, so assets from earlier activities cannot be found by
        // path.
        this.assetinfo = new Dictionary<string, AssetInfo>();
        List<AssetBundle> ab_list = new List<AssetBundle>();
        foreach (AB assetBundleData in abs)
        {
            //You need this check, cause multiple languages won't be different assets.
            if (!this.downloadedABNames.Contains(assetBundleData.bundle) && FilterBundle(assetBundleData))
            {
                string assetBundleKey = assetBundleData.bundle;
                // Passing no onLoaded puts the result in the bundle field and the request in www
                // for progress and cancel.
                yield return StartCoroutine(LoadAssetBundle(assetBundleKey, null));
                // A network error shows the problem window and ends the whole load;
                // processComplete stays false.
                if (networkError)
                {
                    UIViewsController.instance.ShowWindowProblemAssetBundles(true, ConnectivityError.NO_INTERNET, "");
                    HandleConnectionProblem();
                    yield break;
                }
                // A null bundle does not advance currentBundleIteration.
                if (this.bundle == null)
                    Debug.LogWarning("<assetbundles> - Bundle is NULL (" + assetBundleKey + ")");
                else
                {
                    var assetNames = bundle.GetAllAssetNames();


                    List<UnityEngine.Object> bundleObjectsTemp = new List<UnityEngine.Object>();
                    foreach (string asset in assetNames)
                    {
                        // Assets load one after another, and each loaded object is cached in the
                        // index, so path lookups need no further loading.
                        var currentAsset = bundle.LoadAssetAsync(asset);
                        yield return currentAsset;
                        UnityEngine.Object o = currentAsset.asset;
                        AddFileToIndex(asset, bundle, o);
                        bundleObjectsTemp.Add(o);
                    }
                    Debug.Log("<assetbundles>   - Bundle name: " + bundle.name);
                    Debug.Log("<assetbundles>   - Bundle OK " + assetBundleKey);

                    downloadedABNames.Add(assetBundleKey);
                    if (!this.readyAssets.ContainsKey(assetBundleKey))
                    {
                        this.readyAssets.Add(assetBundleKey, bundleObjectsTemp);//Adding to the ready assets.
                        this.currentBundleIteration++;
                        // Unloading with false frees the bundle's data but keeps the objects
                        // stored in readyAssets alive.
                        this.bundle.Unload(unloadAllLoadedObjects: false);

                        string a = assetBundleKey + "\n\n";
                        foreach (var n in bundleObjectsTemp)
                            a += n.name + "\n";
                        Debug.Log("<assetbundles>   - Index " + a);
                    }
                }
            }
        }

        // After a cancel, Free discards what was loaded; otherwise the load is marked complete.
        if (cancelDownload)
        {
            Free();
        }
        else
        {
            this.assetBundles = ab_list.ToArray();//We need to refresh the bundles.
            this.processComplete = true;
        }
        // Clearing these makes CancelDownload do nothing and stops Update from sampling a finished
        // request.
        downloadCoroutine = null;
        www = null;
        yield break;
    }

    public int GetDownloadProgress()
    {
        // Reports 99 while every slot is done but the coroutine has not finished, so a caller
        // never sees 100 before IsDone.
        if (this.downloadProgress == 100 && !this.processComplete)
            return this.downloadProgress - 1;
        return this.downloadProgress;
    }

    //With this method you must know explicitly the type, and the name of the asset you want to load, and also the bundle he is.
    public T GetAsset<T>(string bundleName, string assetName)
    {
        // Only the bundle name is lowercased; assetName must match the object's name exactly, case
        // included.
        bundleName = bundleName.ToLower();
        T a = default(T);
        foreach (KeyValuePair<string, List<UnityEngine.Object>> bundle in this.readyAssets)
        {
            if (bundle.Key == bundleName)
            {
                foreach (UnityEngine.Object asset_bundle in bundle.Value)
                {
                    if (asset_bundle.name == assetName)
                    {
                        // T may be the object's type or any type it derives from. When several
                        // assets share the name, the first one wins.
                        a = (T)(object)asset_bundle;
                        break;
                    }
                }
            }
        }

        // A missing asset is logged and default(T) is returned.
        if (a == null) { 
             Debug.LogError("asset not found " + bundleName + " : " + assetName);
        }
        return a;
    }

    public void PrintBundles()
    {
        Debug.Log("<assetbundles> - BUNDLES ---------------------");
        foreach (string bundleName in readyAssets.Keys)
        {
            Debug.Log("<assetbundles> ----------------------");
            Debug.Log("<assetbundles> - bundle name:" + bundleName);
            foreach (UnityEngine.Object asset in readyAssets[bundleName])
            {
                Debug.Log("<assetbundles> - asset:" + asset.name);
            }

        }
    }

    /// <summary>
    /// The stored list itself is returned, so changes made by the caller alter readyAssets.
    /// </summary>
    public List<UnityEngine.Object> GetAssets(string bundle)
    {
        bundle = bundle.ToLower();
        if (readyAssets.ContainsKey(bundle))
            return readyAssets[bundle];
        else
            return null;
    }

    public List<Sprite> GetSprites(string bundle)
    {
        bundle = bundle.ToLower();
        if (!readyAssets.ContainsKey(bundle))
        {
            Debug.LogWarning("Bundle " + bundle + " doesn't exists.");
            foreach (KeyValuePair<string, List<UnityEngine.Object>> p in readyAssets)
                Debug.LogWarning("- " + p.Key);
            return null;
        }
        List<Sprite> result = new List<Sprite>();
        List<UnityEngine.Object> r = readyAssets[bundle];
        for (int i = 0; i < r.Count; i++)
        {
            // Every object in the bundle must be a Texture2D, or the cast throws
            // InvalidCastException; each call builds new sprites named after their textures.
            Texture2D t = (Texture2D)r[i];
            Rect rec = new Rect(0, 0, t.width, t.height);
            Sprite s = Sprite.Create(t, rec, new Vector2(0.5f, 0.5f));

            s.name = t.name;
            result.Add(s);
        }
        return result;
    }

    public List<Texture> GetTextures(string bundle)
    {
        bundle = bundle.ToLower();
        if (!readyAssets.ContainsKey(bundle))
        {
            Debug.LogWarning("Bundle " + bundle + " doesn't exists.");
            foreach (KeyValuePair<string, List<UnityEngine.Object>> p in readyAssets)
                Debug.LogWarning("- " + p.Key);
            return null;
        }
        List<Texture> result = new List<Texture>();
        List<UnityEngine.Object> r = readyAssets[bundle];
        for (int i = 0; i < r.Count; i++)
        {
            // Every object in the bundle must be a Texture, or the cast throws.
            Texture t = (Texture)r[i];
            result.Add(t);
        }
        return result;
    }

    public Sprite GetSprite(string bundleName, string assetName)
    {
        bundleName = bundleName.ToLower();
        // The asset name is lowercased, and so is each loaded object's name (which keeps its own
        // case) when compared, so the match ignores case.
        assetName = assetName.ToLower();
        Debug.Log("Getting sprite from asset bundle");
        if (!readyAssets.ContainsKey(bundleName))
        {
            Debug.LogWarning("Bundle " + bundleName + " doesn't exists.");
            foreach (KeyValuePair<string, List<UnityEngine.Object>> p in readyAssets)
                Debug.LogWarning("- " + p.Key);
            return null;
        }
        Sprite s = null;
        if (readyAssets.ContainsKey(bundleName))
        {
            Debug.Log("Bundle exists: " + bundleName);
            List<UnityEngine.Object> assetsList = readyAssets[bundleName];
            for (int i = 0; i < assetsList.Count; i++)
            {
                Debug.Log("bundle[i].name: " + assetsList[i].name);
                // The first object whose name matches wins; with no match, the result stays null.
                if (assetsList[i].name.ToLower() == assetName)
                {
                    Debug.Log("Asset found: " + assetsList[i].name);
                    Texture2D t = (Texture2D)assetsList[i];
                    s = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
                    s.name = assetsList[i].name;
                    break;
                }
            }
        }
        return s;
    }

    public List<T> GetList<T>(string bundle)
    {
        bundle = bundle.ToLower();
        if (!readyAssets.ContainsKey(bundle))
        {
            Debug.LogWarning("Bundle " + bundle + " doesn't exists.");
            foreach (KeyValuePair<string, List<UnityEngine.Object>> p in readyAssets)
                Debug.LogWarning("- " + p.Key);
            return null;
        }

        List<T> result = new List<T>();
        List<UnityEngine.Object> r = readyAssets[bundle];
        // AddRange enumerates the Select at once, so the first object that is not a T throws
        // InvalidCastException here.
        result.AddRange(r.Select(o => (T)(object)o));
        return result;
    }
}
