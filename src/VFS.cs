using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A small virtual file system: Get looks an asset name up in each location in the order the
/// locations were added and returns the first hit. With useAB the locations are paths inside the
/// loaded asset bundles (e.g. "/ES/Sounds/"), searched through assetLoader when one is set and
/// through ABManager otherwise; without it they are folders under Resources (e.g.
/// "AssetBundle/Objects/"). defaultAsset, when set, is returned for a name found nowhere.
/// </summary>
public class VFS
{
    public bool useAB = false;
    public AsyncAssetLoader assetLoader;
    public Object defaultAsset;

    private List<string> locations = new List<string>();

    public VFS()
    {
    }

    public VFS(string[] locations)
    {
        this.locations.AddRange(locations);
    }

    public void AddLocation(string path)
    {
        locations.Add(path);
    }

    /// <summary>
    /// The first asset of type T named name in the locations, e.g. Get&lt;AudioClip&gt;("squeak").
    /// With preLanguageLocalize the app language's version is tried first in every location
    /// ("&lt;location&gt;ES/&lt;name&gt;"), then the plain name. A name found nowhere gives defaultAsset if it is
    /// a T, else null, with a warning.
    /// </summary>
    public T Get<T>(string name, bool preLanguageLocalize = false) where T : Object
    {
        if (preLanguageLocalize)
        {
            string localized = DataController.lang.ToString().ToUpper() + "/" + name;
            foreach (string location in locations)
            {
                T asset = Find<T>(location + localized);
                if (asset != null)
                    return asset;
            }
        }

        foreach (string location in locations)
        {
            T asset = Find<T>(location + name);
            if (asset != null)
                return asset;
        }

        if (defaultAsset is T)
            return (T)defaultAsset;

        Debug.LogWarning("<vfs> - Asset not found: " + name + " (" + typeof(T).Name + ") in " + string.Join(", ", locations));
        return null;
    }

    T Find<T>(string path) where T : Object
    {
        if (!useAB)
            return Resources.Load<T>(path);
        if (assetLoader != null)
            return assetLoader.GetAsset<T>(path);
        ABManager manager = ABManager.GetInstance();
        if (manager != null)
            return manager.GetAsset<T>(path);
        return null;
    }
}
