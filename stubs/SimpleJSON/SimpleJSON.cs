// Replacement for SimpleJSON, which no registry serves: read-only nodes over System.Text.Json.
// A missing key or index gives an empty node whose Value is "".
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        internal JsonElement element;

        internal static JSONNode Wrap(JsonElement e) => e.ValueKind == JsonValueKind.Array ? new JSONArray { element = e } : new JSONNode { element = e };

        public JSONNode this[string key] =>
            element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out var e) ? Wrap(e) : new JSONNode();

        public JSONNode this[int index] => index >= 0 && index < Count ? Wrap(element[index]) : new JSONNode();

        /// <summary>
        /// An object counts 0 here, while SimpleJSON's JSONObject counts its keys.
        /// </summary>
        public int Count => element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0;

        public string Value => element.ValueKind == JsonValueKind.String ? element.GetString()
            : element.ValueKind == JsonValueKind.Undefined || element.ValueKind == JsonValueKind.Null ? "" : element.GetRawText();

        public JSONArray AsArray => this as JSONArray;

        public static implicit operator string(JSONNode node) => node?.Value;

        public override string ToString() => Value;
    }

    public class JSONArray : JSONNode { }

    public static class JSON
    {
        public static JSONNode Parse(string text) => JSONNode.Wrap(JsonDocument.Parse(text).RootElement.Clone());
    }
}
