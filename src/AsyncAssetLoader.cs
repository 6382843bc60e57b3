using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the asset bundles listed in assetBundlesToLoad ("*" stands for the language) and then
/// serves their assets by path, for a VFS whose assetLoader it is. Wait on LoadAssets, then check
/// Error.
/// </summary>
public class AsyncAssetLoader : MonoBehaviour
{
    public List<string> assetBundlesToLoad = new List<string>();

    private AssetBundleLoader.AssetBundleBank bank;
    private bool error;

    public bool Error { get { return error; } }

    public Coroutine LoadAssets()
    {
        return StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        error = false;
        bank = new AssetBundleLoader.AssetBundleBank();
        bank.StartLoad(assetBundlesToLoad.ToArray());

        while (!bank.Loaded && !bank.Error)
            yield return null;

        error = bank.Error;
        if (error)
            yield break;

        yield return StartCoroutine(bank.PreloadAssets());
    }

    /// <summary>
    /// The loaded asset whose path ends with path, or null (also before LoadAssets has finished).
    /// </summary>
    public T GetAsset<T>(string path) where T : Object
    {
        if (bank == null || !bank.Loaded)
            return null;
        return bank.GetAsset<T>(path);
    }
}
