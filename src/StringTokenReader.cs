/*
 * Splits text on whitespace, dropping empty entries, and hands out tokens in order. Past the end,
 * ReadNext returns an empty string, which ReadInt and ReadFloat pass to Parse, raising a
 * FormatException. ReadFloat uses the invariant culture, so "1.5" parses the same in every locale.
 */
using System;
using System.Globalization;

public class StringTokenReader
{
    private string[] tokens;
    private int i = 0;
    public StringTokenReader() {}
    public StringTokenReader(string source) 
    {
        this.tokens = source.Split((char[])null, Int32.MaxValue, StringSplitOptions.RemoveEmptyEntries);
    }
    public string ReadNext()
    {
        if (i < tokens.Length) 
        {
            this.i += 1;
            return this.tokens[i - 1];
        } 
        return "";
    }
    public int ReadInt()
    {
        return Int32.Parse(ReadNext());
    }
    public float ReadFloat()
    {
        return float.Parse(ReadNext(), CultureInfo.InvariantCulture);
    }
}
