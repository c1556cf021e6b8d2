// Stand-in for Unity IAP's MiniJson (the JSON reader/writer it uses on store receipts), handing on to
// System.Text.Json. JsonDecode reads the receipts' objects of strings and gives null for text that
// does not parse.
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public static class MiniJson
    {
        public static object JsonDecode(string json)
        {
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
                case JsonValueKind.String: return e.GetString();
                default: return null;
            }
        }
    }
}
