// Stands in for the Boomlagoon JSON library, handing the parsing and writing to System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Boomlagoon.JSON {
    public class JSONObject {
        private readonly JsonObject node;

        public JSONObject() : this(new JsonObject()) {
        }

        internal JSONObject(JsonObject node) {
            this.node = node;
        }

        /// <summary>null on text that is not a JSON object.</summary>
        public static JSONObject Parse(string text) {
            try {
                JsonObject parsed = JsonNode.Parse(text) as JsonObject;
                return parsed == null ? null : new JSONObject(parsed);
            } catch (JsonException) {
                return null;
            }
        }

        public bool ContainsKey(string key) { return node.ContainsKey(key); }
        public string GetString(string key) { JsonNode value = node[key]; return value == null ? null : value.ToString(); }
        public bool GetBoolean(string key) { JsonNode value = node[key]; return value != null && value.GetValue<bool>(); }
        public JSONObject GetObject(string key) { JsonObject value = node[key] as JsonObject; return value == null ? null : new JSONObject(value); }
        public void Add(string key, string value) { node[key] = value; }
        public override string ToString() { return node.ToJsonString(); }
    }

    public class JSONArray {
        private readonly JsonArray node;

        private JSONArray(JsonArray node) {
            this.node = node;
        }

        public static JSONArray Parse(string text) {
            try {
                JsonArray parsed = JsonNode.Parse(text) as JsonArray;
                return parsed == null ? null : new JSONArray(parsed);
            } catch (JsonException) {
                return null;
            }
        }

        public int Length { get { return node.Count; } }
        public JSONValue this[int index] { get { return new JSONValue(node[index] as JsonObject); } }
    }

    public class JSONValue {
        public JSONObject Obj;

        internal JSONValue(JsonObject obj) {
            Obj = obj == null ? null : new JSONObject(obj);
        }
    }
}
