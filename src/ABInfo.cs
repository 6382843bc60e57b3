/// <summary>
/// The per-platform asset bundle manifest, Resources/AssetBundleInfo/&lt;platform&gt;/assetBundleInfo.json:
/// one entry per bundle the server holds.
/// </summary>
[System.Serializable]
public class ABInfo
{
    public AbItem[] items;
}
