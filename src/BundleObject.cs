using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The asset bundles one activity needs, kept in Resources/_AssetsBundlesIndex and named after the
/// activity id. An ignored entry loads nothing.
/// </summary>
public class BundleObject : ScriptableObject
{
    public List<AB> assetBundleData = new List<AB>();
    public bool ignore;
}
