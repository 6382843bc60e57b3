/// <summary>
/// Readies a story text for display in the app's language. The app's languages (EN, ES, PT) read
/// left to right, so both forms give the text as written: there is nothing to reorder.
/// </summary>
public static class LocalizedText
{
    public static string Prepare(this string text)
    {
        return text;
    }

    public static string PrepareReversed(string text)
    {
        return text;
    }
}
