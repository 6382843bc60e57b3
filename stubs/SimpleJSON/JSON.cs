// Stands in for SimpleJSON's JSON.Parse (reads JSON text into JSONNode trees).
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Parses JSON text; an empty or blank text gives null, malformed text throws.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (aJSON == null)
                return null;
            int pos = 0;
            SkipWhite(aJSON, ref pos);
            if (pos >= aJSON.Length)
                return null;
            JSONNode node = ReadValue(aJSON, ref pos);
            SkipWhite(aJSON, ref pos);
            if (pos < aJSON.Length)
                throw Error(pos, "unexpected text after the value");
            return node;
        }

        private static Exception Error(int pos, string what)
        {
            return new Exception("JSON Parse: " + what + " at position " + pos);
        }

        private static void SkipWhite(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
                pos++;
        }

        private static JSONNode ReadValue(string s, ref int pos)
        {
            SkipWhite(s, ref pos);
            if (pos >= s.Length)
                throw Error(pos, "unexpected end");
            char c = s[pos];
            if (c == '{')
                return ReadObject(s, ref pos);
            if (c == '[')
                return ReadArray(s, ref pos);
            if (c == '"')
                return new JSONString(ReadString(s, ref pos));
            if (c == '-' || (c >= '0' && c <= '9'))
                return ReadNumber(s, ref pos);
            // Only lower-case true, false and null match here; SimpleJSON lower-cases unquoted
            // tokens first, so it also reads True or NULL.
            if (string.CompareOrdinal(s, pos, "true", 0, 4) == 0)
            {
                pos += 4;
                return new JSONBool(true);
            }
            if (string.CompareOrdinal(s, pos, "false", 0, 5) == 0)
            {
                pos += 5;
                return new JSONBool(false);
            }
            if (string.CompareOrdinal(s, pos, "null", 0, 4) == 0)
            {
                pos += 4;
                return new JSONNull();
            }
            // SimpleJSON turns other unquoted text into a string instead of throwing.
            throw Error(pos, "unexpected character '" + c + "'");
        }

        private static JSONObject ReadObject(string s, ref int pos)
        {
            JSONObject obj = new JSONObject();
            pos++; // '{'
            SkipWhite(s, ref pos);
            if (pos < s.Length && s[pos] == '}')
            {
                pos++;
                return obj;
            }
            while (true)
            {
                SkipWhite(s, ref pos);
                // Keys must be quoted here, so {a:1} throws; SimpleJSON's own parser also accepts
                // unquoted keys.
                if (pos >= s.Length || s[pos] != '"')
                    throw Error(pos, "expected a key");
                string key = ReadString(s, ref pos);
                SkipWhite(s, ref pos);
                if (pos >= s.Length || s[pos] != ':')
                    throw Error(pos, "expected ':'");
                pos++;
                obj.Add(key, ReadValue(s, ref pos));
                SkipWhite(s, ref pos);
                if (pos < s.Length && s[pos] == ',')
                {
                    pos++;
                    continue;
                }
                if (pos < s.Length && s[pos] == '}')
                {
                    pos++;
                    return obj;
                }
                throw Error(pos, "expected ',' or '}'");
            }
        }

        private static JSONArray ReadArray(string s, ref int pos)
        {
            JSONArray arr = new JSONArray();
            pos++; // '['
            SkipWhite(s, ref pos);
            if (pos < s.Length && s[pos] == ']')
            {
                pos++;
                return arr;
            }
            while (true)
            {
                arr.Add(ReadValue(s, ref pos));
                SkipWhite(s, ref pos);
                if (pos < s.Length && s[pos] == ',')
                {
                    pos++;
                    continue;
                }
                if (pos < s.Length && s[pos] == ']')
                {
                    pos++;
                    return arr;
                }
                throw Error(pos, "expected ',' or ']'");
            }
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
                            throw Error(pos, "short \\u escape");
                        sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier));
                        pos += 4;
                        break;
                    default: sb.Append(e); break; // \" \\ \/
                }
            }
            throw Error(pos, "unterminated string");
        }

        private static JSONNumber ReadNumber(string s, ref int pos)
        {
            int start = pos;
            while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0)
                pos++;
            double v;
            if (!double.TryParse(s.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                throw Error(start, "bad number");
            return new JSONNumber(v);
        }
    }
}
