/*
 * Loads asset bundles in a coroutine through a new AssetBundleBank, then takes a prefab out of it
 * by slug. Callers start the work with BeginLoadObjectBudleAssets and watch IsLoading and Error.
 * The bank is polled each frame until it is loaded or has failed, and its assets are preloaded
 * before the prefab is looked up under "/Objects/" plus the slug.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static AssetBundleLoader;

public class AsyncObjectBundleLoader : MonoBehaviour
{
    public GameObject prefab;
    bool isLoading, error;
    AssetBundle bundle;

    public AssetBundleBank bank;

    public bool Error { get { return error; } }
    public bool IsLoading { get { return isLoading; } }
    public Coroutine BeginLoadObjectBudleAssets(string slug, string[] dependencies = null) {
        return StartCoroutine(LoadObjectBundleAssets(slug, dependencies));
    }

    public IEnumerator LoadObjectBundleAssets(string slug, string[] deps) {

        // Each call replaces the previous bank, so assets are read from the latest load only.
        bank = new AssetBundleBank();

        List<string> finalDeps = new List<string>();

        error = false;
        isLoading = true;

        Debug.Log("<loader><experience><assetbundles> = LoadObjectBundleAssets() "+slug);

        if (deps != null) {
            foreach(string dep in deps) {
                Debug.Log("<loader><experience><assetbundles> - LoadObjectBundleAssets() - Added "+dep);
                finalDeps.Add(dep);
            }
        }

        bank.StartLoad(finalDeps.ToArray());

        // One frame is yielded per check, so the game keeps running while the bank works.
        while (!bank.Loaded && !bank.Error) {
            yield return null;
        }

        error = bank.Error;
        Debug.Log("<loader><experience><assetbundles> - LoadObjectBundleAssets() "+bank.Error);

        if (error) {
            yield break;
        }

        yield return StartCoroutine(bank.PreloadAssets());

        //The prefab to retrieve is looked up by the slug
        prefab = bank.GetAsset<GameObject>("/Objects/"+slug);

        isLoading = false;

        Debug.LogWarning("<loader><experience><bundle> - LoadObjectBundleAssets() - DONE LOADING");
    }
}
