// Stands in for MiniJSON's Json.Deserialize (JSON text into Dictionary<string, object> / List<object> / string / long / double / bool / null).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>Reads JSON text; gives null for null text or text that is not valid JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                int pos = 0;
                object value = ReadValue(json, ref pos);
                SkipWhite(json, ref pos);
                return pos == json.Length ? value : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static void SkipWhite(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
                pos++;
        }

        private static object ReadValue(string s, ref int pos)
        {
            SkipWhite(s, ref pos);
            if (pos >= s.Length)
                throw new FormatException();
            char c = s[pos];
            if (c == '{')
            {
                pos++;
                Dictionary<string, object> table = new Dictionary<string, object>();
                SkipWhite(s, ref pos);
                if (pos < s.Length && s[pos] == '}')
                {
                    pos++;
                    return table;
                }
                while (true)
                {
                    SkipWhite(s, ref pos);
                    if (pos >= s.Length || s[pos] != '"')
                        throw new FormatException();
                    string key = ReadString(s, ref pos);
                    SkipWhite(s, ref pos);
                    if (pos >= s.Length || s[pos] != ':')
                        throw new FormatException();
                    pos++;
                    table[key] = ReadValue(s, ref pos);
                    if (EndOfList(s, ref pos, '}'))
                        return table;
                }
            }
            if (c == '[')
            {
                pos++;
                List<object> array = new List<object>();
                SkipWhite(s, ref pos);
                if (pos < s.Length && s[pos] == ']')
                {
                    pos++;
                    return array;
                }
                while (true)
                {
                    array.Add(ReadValue(s, ref pos));
                    if (EndOfList(s, ref pos, ']'))
                        return array;
                }
            }
            if (c == '"')
                return ReadString(s, ref pos);
            if (c == '-' || (c >= '0' && c <= '9'))
            {
                int start = pos;
                while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0)
                    pos++;
                string number = s.Substring(start, pos - start);
                long l;
                if (number.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                    return l;
                return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            foreach (var word in new[] { "true", "false", "null" })
            {
                if (string.CompareOrdinal(s, pos, word, 0, word.Length) == 0)
                {
                    pos += word.Length;
                    return word == "null" ? null : (object)(word == "true");
                }
            }
            throw new FormatException();
        }

        /// <summary>After an item: true at the closing bracket, false after a comma.</summary>
        private static bool EndOfList(string s, ref int pos, char close)
        {
            SkipWhite(s, ref pos);
            if (pos < s.Length && s[pos] == ',')
            {
                pos++;
                return false;
            }
            if (pos < s.Length && s[pos] == close)
            {
                pos++;
                return true;
            }
            throw new FormatException();
        }

        private static string ReadString(string s, ref int pos)
        {
            StringBuilder sb = new StringBuilder();
            pos++; // opening quote
            while (pos < s.Length)
            {
                char c = s[pos++];
                if (c == '"')
                    return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (pos >= s.Length)
                    break;
                char e = s[pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (pos + 4 > s.Length)
                            throw new FormatException();
                        sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier));
                        pos += 4;
                        break;
                    default: sb.Append(e); break; // \" \\ \/
                }
            }
            throw new FormatException();
        }
    }
}
