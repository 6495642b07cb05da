// Stand-in for the JSON library (Boomlagoon.JSON): a JSON object whose keys keep their order; parsing is done by System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace Boomlagoon.JSON
{
    /// <summary>
    /// Keys sit in a list beside the dictionary, so enumeration and ToString follow the order keys
    /// were first set, and a reassigned key keeps its place. Parse reads the text with
    /// System.Text.Json, allowing trailing commas and skipping comments, and FromElement rebuilds
    /// the tree recursively with numbers as doubles. A repeated key keeps its first place with the
    /// last value: {"a":1,"a":2} gives one key a of 2.
    /// </summary>
    public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
    {
        private readonly List<string> _keys = new List<string>();
        private readonly Dictionary<string, JSONValue> _values = new Dictionary<string, JSONValue>();

        /// <summary>
        /// Null for a missing key. Setting a missing key adds it at the end.
        /// </summary>
        public JSONValue this[string key]
        {
            get
            {
                JSONValue value;
                _values.TryGetValue(key, out value);
                return value;
            }
            set
            {
                if (!_values.ContainsKey(key))
                {
                    _keys.Add(key);
                }
                _values[key] = value;
            }
        }

        /// <summary>
        /// An existing key keeps its place and gets the new value.
        /// </summary>
        public void Add(string key, JSONValue value)
        {
            this[key] = value;
        }

        public bool ContainsKey(string key)
        {
            return _values.ContainsKey(key);
        }

        /// <summary>
        /// Null when the text is empty, is not valid JSON or is not an object.
        /// </summary>
        public static JSONObject Parse(string jsonString)
        {
            if (string.IsNullOrWhiteSpace(jsonString))
            {
                return null;
            }

            try
            {
                var options = new JsonDocumentOptions
                {
                    AllowTrailingCommas = true,
                    CommentHandling = JsonCommentHandling.Skip
                };
                using (var document = JsonDocument.Parse(jsonString, options))
                {
                    var value = FromElement(document.RootElement);
                    return value.Type == JSONValueType.Object ? value.Obj : null;
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static JSONValue FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONObject();
                    foreach (var property in element.EnumerateObject())
                    {
                        obj[property.Name] = FromElement(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    var array = new JSONArray();
                    foreach (var item in element.EnumerateArray())
                    {
                        array.Add(FromElement(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return JSONValue.Null();
            }
        }

        public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
        {
            foreach (var key in _keys)
            {
                yield return new KeyValuePair<string, JSONValue>(key, _values[key]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            var builder = new StringBuilder("{");
            for (var i = 0; i < _keys.Count; ++i)
            {
                if (i > 0)
                {
                    builder.Append(',');
                }
                JSONValue.WriteString(builder, _keys[i]);
                builder.Append(':');
                JSONValue.Write(builder, _values[_keys[i]]);
            }
            return builder.Append('}').ToString();
        }
    }
}
