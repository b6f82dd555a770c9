// Replacement for the SimpleJSON plug-in (JSON.Parse): reads JSON text into nodes; numbers, true, false
// and null are kept as the text of a JSONData, as SimpleJSON does.
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            int index = 0;
            JSONNode node = ParseValue(aJSON, ref index);
            SkipSpace(aJSON, ref index);
            // Any trailing text throws here, while SimpleJSON's own parser lets stray text such as
            // a word after the root pass.
            if (index < aJSON.Length)
            {
                throw new FormatException("JSON Parse: unexpected text at " + index);
            }
            return node;
        }

        private static void SkipSpace(string text, ref int index)
        {
            while (index < text.Length && char.IsWhiteSpace(text[index]))
            {
                index++;
            }
        }

        private static void Expect(string text, ref int index, char c)
        {
            SkipSpace(text, ref index);
            if (index >= text.Length || text[index] != c)
            {
                throw new FormatException("JSON Parse: '" + c + "' expected at " + index);
            }
            index++;
        }

        private static JSONNode ParseValue(string text, ref int index)
        {
            SkipSpace(text, ref index);
            // Blank input throws here, and a bare top-level value such as 5 gives a JSONData.
            // SimpleJSON's parser returns null for both, as it only returns objects and arrays.
            if (index >= text.Length)
            {
                throw new FormatException("JSON Parse: value expected at " + index);
            }
            char c = text[index];
            if (c == '{')
            {
                JSONClass obj = new JSONClass();
                index++;
                SkipSpace(text, ref index);
                if (index < text.Length && text[index] == '}')
                {
                    index++;
                    return obj;
                }
                do
                {
                    SkipSpace(text, ref index);
                    string key = ParseString(text, ref index);
                    Expect(text, ref index, ':');
                    obj.Add(key, ParseValue(text, ref index));
                    SkipSpace(text, ref index);
                }
                while (index < text.Length && text[index] == ',' && ++index > 0);
                Expect(text, ref index, '}');
                return obj;
            }
            if (c == '[')
            {
                JSONArray array = new JSONArray();
                index++;
                SkipSpace(text, ref index);
                if (index < text.Length && text[index] == ']')
                {
                    index++;
                    return array;
                }
                do
                {
                    array.Add(ParseValue(text, ref index));
                    SkipSpace(text, ref index);
                }
                while (index < text.Length && text[index] == ',' && ++index > 0);
                Expect(text, ref index, ']');
                return array;
            }
            if (c == '"')
            {
                return new JSONData(ParseString(text, ref index));
            }
            int start = index;
            while (index < text.Length && ",}] \t\r\n".IndexOf(text[index]) < 0)
            {
                index++;
            }
            return new JSONData(text.Substring(start, index - start));
        }

        private static string ParseString(string text, ref int index)
        {
            // Keys must be quoted here, while SimpleJSON's parser also takes an unquoted key, read
            // as the text before the colon.
            if (index >= text.Length || text[index] != '"')
            {
                throw new FormatException("JSON Parse: string expected at " + index);
            }
            index++;
            StringBuilder result = new StringBuilder();
            while (index < text.Length && text[index] != '"')
            {
                char c = text[index++];
                if (c != '\\')
                {
                    result.Append(c);
                    continue;
                }
                char escaped = text[index++];
                switch (escaped)
                {
                    case 'n': result.Append('\n'); break;
                    case 'r': result.Append('\r'); break;
                    case 't': result.Append('\t'); break;
                    case 'b': result.Append('\b'); break;
                    case 'f': result.Append('\f'); break;
                    case 'u':
                        result.Append((char)int.Parse(text.Substring(index, 4), NumberStyles.HexNumber));
                        index += 4;
                        break;
                    default: result.Append(escaped); break;
                }
            }
            Expect(text, ref index, '"');
            return result.ToString();
        }
    }
}
