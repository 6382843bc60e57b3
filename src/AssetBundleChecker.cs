/*
 * Works out which asset bundles a BundleObject needs, downloads them into Unity's version cache,
 * and checks whether they are already there. Init must run first. It picks the primary and
 * secondary language from the parent or school account, and it fills dicInfo from a per-platform
 * JSON manifest in Resources, keyed by bundle name. GetAssetBundleList expands each requested name
 * with the country and languages and keeps only names that the manifest lists. DownloadBundle and
 * TestBundle walk that list as coroutines, sharing progress, smallProgressFactor and a cache key
 * built from the name and the manifest's version hash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Random = System.Random;

public class AssetBundleChecker : MonoBehaviour
{
    /// <summary>
    /// Manifest entries keyed by assetBundle name. If the manifest repeats a name, the later entry
    /// replaces the earlier one.
    /// </summary>
    private Dictionary<string, AbItem> dicInfo;
    private string primaryLang;
    /// <summary>
    /// Null or empty means only primaryLang is used to fill the * wildcard.
    /// </summary>
    private string secondaryLang;
    private string platform;

    /// <summary>
    /// The request currently in flight, exposed so callers can read its progress. It is set back to
    /// null only after DownloadBundle gets through every bundle.
    /// </summary>
    public UnityWebRequest currentRequest;

    // Set only if download encountered an error
    public bool downloadError;
    /// <summary>
    /// Fraction of bundles handled, advanced by smallProgressFactor per bundle. With 4 bundles it
    /// goes 0, 0.25, 0.5, 0.75, 1.
    /// </summary>
    public float progress;
    public float smallProgressFactor;
    [HideInInspector]
    public bool isCached = false;
    [HideInInspector]
    public ulong totalSize;
    public float totalSizeNumber;

    public void Init()
    {
        // If USER_TYPE_APP is neither value, the two language fields keep what they already held,
        // which is null on a first call.
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            primaryLang = DataController.instance.parent.locale; // "en"
            secondaryLang = DataController.instance.parent.locale2; // null
        } else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
        {
            primaryLang = DataController.instance.schoolUniqueAccount.locale; // "en"
            secondaryLang = DataController.instance.schoolUniqueAccount.locale2; // null
        }

        platform = BundleUtils.GetRuntimePlatformForAssetBundles();
        var textFromManifest =
            Resources.Load<TextAsset>("AssetBundleInfo/" + platform + "/assetBundleInfo.json").text;
        ABInfo info = JsonUtility.FromJson<ABInfo>(textFromManifest);
        dicInfo = new Dictionary<string, AbItem>();
        foreach (var it in info.items)
        {
            // The indexer is used instead of Add, so a duplicate name overwrites the entry rather
            // than throwing.
            dicInfo[it.assetBundle] = it;
        }
    }

    /// <summary>
    /// Names that are absent from the manifest are dropped without notice, so every name returned
    /// by GetAssetBundleList is a key of dicInfo.
    /// </summary>
    void bundleCheckAdd(string key, List<string> list)
    {
        // Only adds if the asset exists
        if (dicInfo.ContainsKey(key))
        {
            list.Add(key);
        }
    }

    /// <summary>
    /// Expands each pattern into concrete lower-cased names. For example, with country CL and
    /// languages en and es, "levels/$country_*" yields "levels/cl_en" and then "levels/cl_es", and
    /// each is kept only if the manifest lists it. Order follows assetBundleData, with primary
    /// before secondary, and duplicates are not removed.
    /// </summary>
    public string[] GetAssetBundleList(BundleObject bundle)
    {
        List<string> allAssetBundlesList = new List<string>();

        foreach (var item in bundle.assetBundleData)
        {
            // $country keyword replacement
            string bundleItem = item.bundle;
            // $country is replaced only when a country is set. Otherwise the token stays in the
            // name and is looked up as written.
            if (bundleItem.Contains("$country") && DataController.instance.HaveCountry())
            {
                bundleItem = bundleItem.Replace("$country", WelveLorInfo.COUNTRY_APP.ToLower());
            }

            if (bundleItem.Contains("*"))
            {
                bundleCheckAdd(bundleItem.Replace("*", primaryLang).ToLower(), allAssetBundlesList);
                if (secondaryLang != null && secondaryLang != "")
                {
                    bundleCheckAdd(bundleItem.Replace("*", secondaryLang).ToLower(), allAssetBundlesList);
                }
            }
            else
            {
                // Is it not using * wildcard for language, hence only one value
                bundleCheckAdd(bundleItem.ToLower(), allAssetBundlesList);
            }
        }

        return allAssetBundlesList.ToArray();
    }

    /// <summary>
    /// Coroutine that fetches the listed bundles one by one and stops at the first failure, setting
    /// downloadError. Nothing in this class ever resets downloadError to false.
    /// </summary>
    public IEnumerator DownloadBundle(BundleObject bundle)
    {
        var allAssetBundlesList = GetAssetBundleList(bundle);

        progress = 0;
        // An empty list gives an infinite factor, but the loop body then never runs.
        smallProgressFactor = 1.0f / allAssetBundlesList.Length;

        // Recorro la lista, si alguno falla ya no sigo
        foreach (var allAssetBundlesItem in allAssetBundlesList)
        {
            // The list came from GetAssetBundleList, which already filtered by dicInfo, so this
            // throws only if Init rebuilt dicInfo during an earlier yield.
            if (!dicInfo.ContainsKey(allAssetBundlesItem))
            {
                Debug.LogError("<assetbundles> - Key not found: " + allAssetBundlesItem);
                throw new Exception("asset wasn't inside assets");
            }

            var info = dicInfo[allAssetBundlesItem];

            var currentPath = "https://bundles.example/v2.60/" + platform + "/" + info.fileName;

			// The cache key replaces slashes with dashes, so "a/b" is cached as "a-b". It is
			// paired with the manifest hash, so a new hash means a separate cache entry.
			var cab = new CachedAssetBundle(allAssetBundlesItem.Replace("/", "-"), Hash128.Parse(info.versionHashStr));
            // This is read before sending, so that a failure can later be traced to a bad cached
            // copy.
            bool wasCached = Caching.IsVersionCached(cab);
            UnityWebRequest www = UnityWebRequestAssetBundle.GetAssetBundle(currentPath, cab
                , info.crc);
            currentRequest = www;
            yield return www.SendWebRequest();

            // A failure on a bundle that was cached is retried once, after clearing that cached
            // version to force a fresh download. A failure on an uncached bundle is not retried.
            if ((www.isNetworkError || www.isHttpError) && wasCached)
            {
                Debug.LogWarning("<assetbundles> - Redownloading AssetBundle because of error");
                www.Dispose();
                Caching.ClearCachedVersion(cab.name, cab.hash);
                www = UnityWebRequestAssetBundle.GetAssetBundle(currentPath, cab
                    , info.crc);
                currentRequest = www;
                yield return www.SendWebRequest();
            }

            // This ends the coroutine with currentRequest still holding the failed request and
            // with progress below 1.
            if (www.isNetworkError || www.isHttpError)
            {
                downloadError = true;
                yield break;
            }

            var loadedBundle = DownloadHandlerAssetBundle.GetContent(www);
            if (loadedBundle != null)
            {
                // The download only serves to fill the cache. Unload(false) releases the loaded
                // bundle, while the cached file stays.
                loadedBundle.Unload(false);
            }
            www.Dispose();

            progress += smallProgressFactor;
        }

        currentRequest = null;
    }

    /// <summary>
    /// Converts bytes to megabytes with at most one decimal. For example, 5,767,168 bytes shows as
    /// 5.5 MB and 1,048,576 bytes as 1 MB.
    /// </summary>
    public string totalSizeText => (totalSize / 1048576.0).ToString("0.#") + " MB";

    /// <summary>
    /// Coroutine that totals sizes and checks the cache without downloading anything that is not
    /// cached. Each cached bundle is loaded once to prove the copy works, and a copy that fails is
    /// cleared so that a later DownloadBundle fetches it again.
    /// </summary>
    public IEnumerator TestBundle(BundleObject bundle)
    {
        isCached = true;
        var allAssetBundlesList = GetAssetBundleList(bundle);

        totalSize = 0;
        foreach (var allAssetBundlesItem in allAssetBundlesList)
        {
            if (!dicInfo.ContainsKey(allAssetBundlesItem))
            {
                Debug.LogError("<assetbundles> - Key not found: " + allAssetBundlesItem);
                throw new Exception("<assetbundles> - Asset wasn't inside assets");
            }

            var info = dicInfo[allAssetBundlesItem];
            totalSize += (ulong) info.size;
            var currentPath = "https://bundles.example/v2.60/" + platform + "/" + info.fileName;
            
            var cab = new CachedAssetBundle(allAssetBundlesItem.Replace("/", "-"), Hash128.Parse(info.versionHashStr));
			if (Caching.IsVersionCached(cab))
			{
				UnityWebRequest www = UnityWebRequestAssetBundle.GetAssetBundle(currentPath, cab, info.crc);
				yield return www.SendWebRequest();
				if (www.isNetworkError || www.isHttpError)
				{
					www.Dispose();
					Caching.ClearCachedVersion(cab.name, cab.hash);
					isCached = false;
				}
				else
				{
					var loadedBundle = DownloadHandlerAssetBundle.GetContent(www);
					if (loadedBundle != null)
					{
						loadedBundle.Unload(false);
					}
					www.Dispose();
				}
			}
			else
			{
				// progress advances only for uncached bundles, by whatever smallProgressFactor
				// currently holds.
				progress += smallProgressFactor;
				isCached = false;
			}
        }

        // Uses the same megabyte conversion as totalSizeText, but as an unrounded float.
        totalSizeNumber = (float) (totalSize / 1048576.0);
    }
}
