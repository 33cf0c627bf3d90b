// Stand-in for the MiniJSON helper shipped with ShareSDK (namespace ShareSDK_MiniJSON): JSON text to and from
// Hashtable / ArrayList / string / double / bool / null.
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace ShareSDK_MiniJSON
{
    public static class MiniJSON
    {
        /// <summary>解析 JSON 文本，格式错误时返回 null</summary>
        public static object jsonDecode(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                using (var doc = JsonDocument.Parse(json))
                {
                    return ToObject(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string jsonEncode(object json)
        {
            var sb = new StringBuilder();
            Encode(json, sb);
            return sb.ToString();
        }

        private static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var table = new Hashtable();
                    foreach (var p in e.EnumerateObject())
                    {
                        table[p.Name] = ToObject(p.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    var list = new ArrayList();
                    foreach (var item in e.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static void Encode(object value, StringBuilder sb)
        {
            if (value == null)
            {
                sb.Append("null");
            }
            else if (value is string || value is char)
            {
                EncodeString(value.ToString(), sb);
            }
            else if (value is bool)
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (value is IDictionary)
            {
                var dict = (IDictionary)value;
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in dict)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    EncodeString(entry.Key.ToString(), sb);
                    sb.Append(':');
                    Encode(entry.Value, sb);
                }
                sb.Append('}');
            }
            else if (value is IEnumerable)
            {
                sb.Append('[');
                bool first = true;
                foreach (var item in (IEnumerable)value)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Encode(item, sb);
                }
                sb.Append(']');
            }
            else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                     || value is long || value is ulong || value is float || value is double || value is decimal)
            {
                sb.Append(((System.IConvertible)value).ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                EncodeString(value.ToString(), sb);
            }
        }

        private static void EncodeString(string s, StringBuilder sb)
        {
            sb.Append('"');
            foreach (char c in s)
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
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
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
