/// <summary>
/// A bundle of the manifest: its key (e.g. "obj/prefabs/lion"), the file name on the server, the
/// version hash and CRC the cache checks, and its size in bytes.
/// </summary>
[System.Serializable]
public class AbItem
{
    public string assetBundle;
    public string fileName;
    public string versionHashStr;
    public uint crc;
    public long size;
}
