using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the bundles of one AR experience and keeps what it is built from: the object prefab, its
/// environment, the clip of its name, and the bank for any other asset of those bundles.
/// BeginLoadExperienceAssets returns the coroutine to wait on; then check Error.
/// </summary>
public class AsyncExperienceLoader : MonoBehaviour
{
    public AssetBundleLoader.AssetBundleBank bank;
    public GameObject prefab;
    public GameObject environment;
    public AudioClip clip;

    bool isLoading, error;

    public bool Error { get { return error; } }
    public bool IsLoading { get { return isLoading; } }

    /// <summary>
    /// The slug without its "_ar" ending, e.g. "guitar_ar" gives "guitar"; the name and
    /// environment assets use that form.
    /// </summary>
    public static string NameWithoutAR(string slug)
    {
        if (slug != null && slug.EndsWith("_ar", System.StringComparison.Ordinal))
            return slug.Substring(0, slug.Length - 3);
        return slug;
    }

    /// <summary>
    /// Loads the given bundles, or when none are given the experience's own: its prefab, its
    /// environment (slugEnv's, else its own) and its name in the app language.
    /// </summary>
    public Coroutine BeginLoadExperienceAssets(string slug, string slugEnv = "", string[] dependencies = null)
    {
        return StartCoroutine(LoadExperienceAssets(slug, slugEnv, dependencies));
    }

    IEnumerator LoadExperienceAssets(string slug, string slugEnv, string[] dependencies)
    {
        string name = NameWithoutAR(slug);
        string envName = (string.IsNullOrEmpty(slugEnv) ? name : slugEnv) + "_environment";

        bank = new AssetBundleLoader.AssetBundleBank();
        prefab = null;
        environment = null;
        clip = null;
        error = false;
        isLoading = true;

        if (dependencies == null)
        {
            dependencies = new string[]
            {
                "obj/prefabs/" + slug,
                "env/" + envName,
                "obj/names/" + DataController.lang + "/" + name
            };
        }

        Debug.Log("<loader><experience><assetbundles> = LoadExperienceAssets() " + slug);
        bank.StartLoad(dependencies);

        // At least a frame passes, even when the bundles are already open, so the caller binds its loading marker first.
        do
            yield return null;
        while (!bank.Loaded && !bank.Error);

        // On failure isLoading stays true; Error marks the failed load.
        error = bank.Error;
        if (error)
            yield break;

        yield return StartCoroutine(bank.PreloadAssets());

        // The experiences look their further pieces up in ABManager's index (Experience.GetExperiencePrefab), so it is
        // handed the bundles the experiences have open.
        ABManager manager = ABManager.GetInstance();
        manager.assetBundles = AssetBundleLoader.Instance.OpenBundles;
        manager.BuildIndex();

        prefab = bank.GetAsset<GameObject>("/Objects/" + slug) ?? bank.GetAsset<GameObject>("/" + slug);
        environment = bank.GetAsset<GameObject>("/" + envName);
        clip = bank.GetAsset<AudioClip>("/" + DataController.lang + "/" + name);

        isLoading = false;
        Debug.Log("<loader><experience><assetbundles> - LoadExperienceAssets() - DONE " + slug);
    }
}
