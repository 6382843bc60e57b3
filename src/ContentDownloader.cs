/*
 * Downloads each asset bundle listed in the platform's Resources JSON one after another, caching
 * each by name and version hash and checking its CRC, then loads the main scene. The first failed
 * request logs an error and ends the coroutine, so the main scene is not loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;

public class ContentDownloader : MonoBehaviour
{
    int toLoad = 10;
    int loaded = 0;

    public Text messageText;
    UnityWebRequest www;
    public UIProgressBarSynchronization progressBar;

    void Start()
    {
        messageText.text = DataController.instance.GetTextUI("ui_downloading_content");

        StartCoroutine(DownloadAll());
    }

    void Update()
    {
        // Combines finished bundles with the current one's progress; with toLoad 10, loaded 3 and
        // downloadProgress 0.5, the bar shows 35.
        float j = (float)loaded / toLoad;
        if (www != null)
        {
            j += www.downloadProgress / toLoad;
        }
        progressBar.SetProgress(j * 100f);
    }

    IEnumerator DownloadAll()
    {
        Debug.Log("<assetbundles> - DownloadAll()");
        string platform = BundleUtils.GetRuntimePlatformForAssetBundles();
        string path = "AssetBundleInfo/" + platform + "/assetBundleInfo.json";
        TextAsset ta = Resources.Load<TextAsset>(path);

        ABInfo c = JsonUtility.FromJson<ABInfo>(ta.text);
        toLoad = c.items.Length;
        loaded = 0;
        foreach (AbItem t in c.items)
        {
            string url = "https://bundles.example/v2.60/" + platform + "/" + t.fileName;
            // Slashes in the bundle name become dashes in the cache entry name.
            www = UnityWebRequestAssetBundle.GetAssetBundle(url, new CachedAssetBundle(t.assetBundle.Replace("/", "-").ToString(), Hash128.Parse(t.versionHashStr)), t.crc);
            yield return www.SendWebRequest();
            bool network_error = www.isNetworkError || www.isHttpError;
            if (network_error)
            {
                Debug.LogError("<assetbundles> - WWW download had an error:" + www.error + " On: " + t.assetBundle);
                yield break;
            }
            loaded++;
            // Unload(true) releases the bundle and any assets loaded from it once its download has
            // finished.
            DownloadHandlerAssetBundle.GetContent(www).Unload(true);
        }

        ChallengeController.instance.LoadMainScene();
    }
}
