/// <summary>
/// One asset bundle a content bundle needs. The bundle name may hold "*" (the language) and
/// "$country" (the app country); filter is a space-separated list of conditions such as "cx",
/// "noncx" or "country_mx" that must all hold for the bundle to be loaded.
/// </summary>
[System.Serializable]
public class AB
{
    public string bundle;
    public string variant;
    public int version;
    public string filter;

    public AB(string bundle, string variant, int version, string filter)
    {
        this.bundle = bundle;
        this.variant = variant;
        this.version = version;
        this.filter = filter;
    }
}
