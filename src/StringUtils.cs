using System.Text;

/// <summary>
/// Small text helpers for the word activities. UCFirst also works as an extension method.
/// </summary>
public static class StringUtils
{
    /// <summary>
    /// Upper-cases the first character and keeps the rest, e.g. "la casa" gives "La casa".
    /// </summary>
    public static string UCFirst(this string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;
        return char.ToUpper(text[0]) + text.Substring(1);
    }

    /// <summary>
    /// The text, or other when the text is null or empty, e.g. optionId.Or(audioId).
    /// </summary>
    public static string Or(this string text, string other)
    {
        return string.IsNullOrEmpty(text) ? other : text;
    }

    /// <summary>
    /// True when every character is an unaccented letter a-z or A-Z, so "ca" is alpha and "cá" is not.
    /// </summary>
    public static bool IsAlpha(string text)
    {
        if (string.IsNullOrEmpty(text))
            return false;
        foreach (char c in text)
        {
            if (!((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')))
                return false;
        }
        return true;
    }

    /// <summary>
    /// True when the word with this id is a proper name, that is when its text in the app language
    /// starts with a capital letter.
    /// </summary>
    public static bool IsOwnName(string id)
    {
        string name = DataController.instance.GetTextNameCharacter(id);
        return !string.IsNullOrEmpty(name) && char.IsUpper(name[0]);
    }

    /// <summary>
    /// Replaces the first occurrence of search only, e.g. ("_ _", "_", "a") gives "a _".
    /// </summary>
    public static string ReplaceFirst(string text, string search, string replace)
    {
        int pos = text.IndexOf(search, System.StringComparison.Ordinal);
        if (pos < 0)
            return text;
        return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
    }

    /// <summary>
    /// The text between the first open character and the next close character after it, e.g.
    /// ("Ana (corre) rápido", '(', ')') gives "corre". Empty when either is missing.
    /// </summary>
    public static string GetBetween(string text, char open, char close)
    {
        int start = text.IndexOf(open);
        if (start < 0)
            return "";
        int end = text.IndexOf(close, start + 1);
        if (end < 0)
            return "";
        return text.Substring(start + 1, end - start - 1);
    }

    /// <summary>
    /// Blanks out the part to complete with one underscore per character, then drops every
    /// character listed in remove, e.g. ("Ana (corre).", "corre", "()") gives "Ana _____.".
    /// </summary>
    public static string GetToCompleteString(string text, string toComplete, string remove = "")
    {
        string result = string.IsNullOrEmpty(toComplete) ? text : ReplaceFirst(text, toComplete, new string('_', toComplete.Length));
        foreach (char c in remove)
            result = result.Replace(c.ToString(), "");
        return result;
    }

    /// <summary>
    /// Drops the accents of the vowels, as SyllableController does, e.g. "camión" gives "camion"
    /// and "pingüino" gives "pinguino". Ñ is a letter of its own and stays.
    /// </summary>
    public static string RemoveAccents(string text)
    {
        const string accented = "áéíóúüÁÉÍÓÚÜ";
        const string plain = "aeiouuAEIOUU";
        StringBuilder sb = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            int i = accented.IndexOf(c);
            sb.Append(i < 0 ? c : plain[i]);
        }
        return sb.ToString();
    }
}
