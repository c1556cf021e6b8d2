// Stand-in for Unity IAP's MiniJson (small JSON reader/writer used on store receipts).
// JsonDecode(text) gives Dictionary<string, object>, List<object>, string, long (integers that
// fit), double (other numbers), bool or null; it returns null for null, empty or malformed text
// (including trailing garbage) instead of throwing.
// JsonEncode(value) writes dictionaries (keys via ToString), lists/enumerables, strings, chars,
// bools, null, numbers (invariant culture) and anything else as its ToString() string.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Purchasing
{
    public static class MiniJson
    {
        public static object JsonDecode(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                var parser = new Parser(json);
                object value = parser.ReadValue();
                parser.SkipWhitespace();
                return parser.AtEnd ? value : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        public static string JsonEncode(object value)
        {
            var sb = new StringBuilder();
            Write(sb, value);
            return sb.ToString();
        }

        private sealed class Parser
        {
            private const int MaxDepth = 512;
            private readonly string s;
            private int pos;
            private int depth;

            public Parser(string s)
            {
                this.s = s;
            }

            public bool AtEnd
            {
                get { return pos >= s.Length; }
            }

            public void SkipWhitespace()
            {
                while (pos < s.Length && (s[pos] == ' ' || s[pos] == '\t' || s[pos] == '\n' || s[pos] == '\r'))
                {
                    pos++;
                }
            }

            private char Peek()
            {
                if (pos >= s.Length)
                {
                    throw new FormatException("unexpected end of JSON");
                }
                return s[pos];
            }

            private void Expect(char c)
            {
                if (Peek() != c)
                {
                    throw new FormatException("expected '" + c + "' at " + pos);
                }
                pos++;
            }

            public object ReadValue()
            {
                SkipWhitespace();
                char c = Peek();
                switch (c)
                {
                    case '{': return ReadObject();
                    case '[': return ReadArray();
                    case '"': return ReadString();
                    case 't': ReadWord("true"); return true;
                    case 'f': ReadWord("false"); return false;
                    case 'n': ReadWord("null"); return null;
                    default:
                        if (c == '-' || (c >= '0' && c <= '9'))
                        {
                            return ReadNumber();
                        }
                        throw new FormatException("unexpected '" + c + "' at " + pos);
                }
            }

            private void ReadWord(string word)
            {
                if (string.CompareOrdinal(s, pos, word, 0, word.Length) != 0)
                {
                    throw new FormatException("expected " + word + " at " + pos);
                }
                pos += word.Length;
            }

            private Dictionary<string, object> ReadObject()
            {
                Enter();
                Expect('{');
                var result = new Dictionary<string, object>();
                SkipWhitespace();
                if (Peek() == '}')
                {
                    pos++;
                    depth--;
                    return result;
                }
                while (true)
                {
                    SkipWhitespace();
                    if (Peek() != '"')
                    {
                        throw new FormatException("expected a key at " + pos);
                    }
                    string key = ReadString();
                    SkipWhitespace();
                    Expect(':');
                    result[key] = ReadValue();
                    SkipWhitespace();
                    char c = Peek();
                    pos++;
                    if (c == '}')
                    {
                        depth--;
                        return result;
                    }
                    if (c != ',')
                    {
                        throw new FormatException("expected ',' or '}' at " + (pos - 1));
                    }
                }
            }

            private List<object> ReadArray()
            {
                Enter();
                Expect('[');
                var result = new List<object>();
                SkipWhitespace();
                if (Peek() == ']')
                {
                    pos++;
                    depth--;
                    return result;
                }
                while (true)
                {
                    result.Add(ReadValue());
                    SkipWhitespace();
                    char c = Peek();
                    pos++;
                    if (c == ']')
                    {
                        depth--;
                        return result;
                    }
                    if (c != ',')
                    {
                        throw new FormatException("expected ',' or ']' at " + (pos - 1));
                    }
                }
            }

            private void Enter()
            {
                if (++depth > MaxDepth)
                {
                    throw new FormatException("JSON nested too deeply");
                }
            }

            private string ReadString()
            {
                Expect('"');
                var sb = new StringBuilder();
                while (true)
                {
                    char c = Peek();
                    pos++;
                    if (c == '"')
                    {
                        return sb.ToString();
                    }
                    if (c < ' ')
                    {
                        throw new FormatException("control character in string at " + (pos - 1));
                    }
                    if (c != '\\')
                    {
                        sb.Append(c);
                        continue;
                    }
                    char e = Peek();
                    pos++;
                    switch (e)
                    {
                        case '"': sb.Append('"'); break;
                        case '\\': sb.Append('\\'); break;
                        case '/': sb.Append('/'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            if (pos + 4 > s.Length)
                            {
                                throw new FormatException("short \\u escape at " + pos);
                            }
                            int code;
                            if (!int.TryParse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                            {
                                throw new FormatException("bad \\u escape at " + pos);
                            }
                            sb.Append((char)code);
                            pos += 4;
                            break;
                        default:
                            throw new FormatException("bad escape at " + (pos - 1));
                    }
                }
            }

            private object ReadNumber()
            {
                int start = pos;
                if (s[pos] == '-')
                {
                    pos++;
                }
                bool integral = true;
                while (pos < s.Length)
                {
                    char c = s[pos];
                    if (c >= '0' && c <= '9')
                    {
                        pos++;
                    }
                    else if (c == '.' || c == 'e' || c == 'E' || c == '+' || c == '-')
                    {
                        integral = false;
                        pos++;
                    }
                    else
                    {
                        break;
                    }
                }
                string text = s.Substring(start, pos - start);
                long l;
                if (integral && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
                {
                    return l;
                }
                double d;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return d;
                }
                throw new FormatException("bad number '" + text + "' at " + start);
            }
        }

        private static void Write(StringBuilder sb, object value)
        {
            if (value == null)
            {
                sb.Append("null");
            }
            else if (value is string)
            {
                WriteString(sb, (string)value);
            }
            else if (value is char)
            {
                WriteString(sb, value.ToString());
            }
            else if (value is bool)
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (value is float || value is double)
            {
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(d) || double.IsInfinity(d))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
                }
            }
            else if (value is sbyte || value is byte || value is short || value is ushort || value is int
                     || value is uint || value is long || value is ulong || value is decimal)
            {
                sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
            }
            else if (value is IDictionary)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    WriteString(sb, entry.Key.ToString());
                    sb.Append(':');
                    Write(sb, entry.Value);
                }
                sb.Append('}');
            }
            else if (value is IEnumerable)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in (IEnumerable)value)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    Write(sb, item);
                }
                sb.Append(']');
            }
            else
            {
                WriteString(sb, value.ToString());
            }
        }

        private static void WriteString(StringBuilder sb, string str)
        {
            sb.Append('"');
            foreach (char c in str)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
