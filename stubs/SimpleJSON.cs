// Replacement for SimpleJSON's reading side, over System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;
        internal JSONNode(JsonElement element) { this.element = element; }

        public JSONNode this[string key]
        {
            // A missing key gives null here; SimpleJSON's object node returns a lazy-creator node
            // instead, so chained lookups there don't throw.
            get { return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement e) ? new JSONNode(e) : null; }
        }

        public JSONNode this[int index]
        {
            get { return element.ValueKind == JsonValueKind.Array && index >= 0 && index < Count ? new JSONNode(element[index]) : null; }
        }

        public int Count
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.Array: return element.GetArrayLength();
                    case JsonValueKind.Object: int n = 0; foreach (var _ in element.EnumerateObject()) n++; return n;
                    default: return 0;
                }
            }
        }

        public string Value { get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); } }

        public static implicit operator string(JSONNode node) { return node?.Value; }
    }

    public static class JSON
    {
        public static JSONNode Parse(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return new JSONNode(doc.RootElement.Clone());
        }
    }
}
