// Stand-in for Unity IAP's MiniJson (small JSON reader/writer used on store receipts), handing on to
// System.Text.Json. JsonDecode(text) gives Dictionary<string, object>, List<object>, string, long
// (integers that fit), double (other numbers), bool or null; it returns null for null, empty or
// malformed text instead of throwing. JsonEncode(value) writes dictionaries, lists, strings, numbers
// and bools.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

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
                using (var document = JsonDocument.Parse(json))
                {
                    return Convert(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string JsonEncode(object value)
        {
            return JsonSerializer.Serialize(value);
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
