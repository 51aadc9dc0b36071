// Stand-in for System.Json (JsonValue, JsonPrimitive, JsonObject, JsonArray as called; ToString gives JSON) over Newtonsoft.Json.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace System.Json
{
    public enum JsonType { String, Number, Object, Array, Boolean }

    public abstract class JsonValue : IEnumerable
    {
        public abstract JsonType JsonType { get; }
        internal abstract JToken ToToken();
        public override string ToString() => ToToken().ToString(Newtonsoft.Json.Formatting.None);
        IEnumerator IEnumerable.GetEnumerator() => throw new InvalidOperationException("This JsonValue instance is not a JsonObject or a JsonArray.");
        public static JsonValue Parse(string json) => From(JToken.Parse(json));

        internal static JsonValue From(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object: var o = new JsonObject(); foreach (var p in (JObject)t) o.Add(p.Key, From(p.Value)); return o;
                case JTokenType.Array: var a = new JsonArray(); foreach (var i in (JArray)t) a.Add(From(i)); return a;
                case JTokenType.Null: return null;
                default: return new JsonPrimitive((JValue)t);
            }
        }

        public static implicit operator JsonValue(string value) => value == null ? null : new JsonPrimitive(value);
        public static implicit operator JsonValue(bool value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(int value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(long value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(double value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(decimal value) => new JsonPrimitive(value);
        public static implicit operator string(JsonValue value) => (string)((JsonPrimitive)value)?.Value.Value;
    }

    public class JsonPrimitive : JsonValue
    {
        internal JValue Value { get; }
        internal JsonPrimitive(JValue v) { Value = v; }
        public JsonPrimitive(string value) : this(new JValue(value)) { }
        public JsonPrimitive(bool value) : this(new JValue(value)) { }
        public JsonPrimitive(int value) : this(new JValue(value)) { }
        public JsonPrimitive(long value) : this(new JValue(value)) { }
        public JsonPrimitive(double value) : this(new JValue(value)) { }
        public JsonPrimitive(decimal value) : this(new JValue(value)) { }
        public override JsonType JsonType => Value.Type == JTokenType.String ? JsonType.String : Value.Type == JTokenType.Boolean ? JsonType.Boolean : JsonType.Number;
        internal override JToken ToToken() => Value;
    }

    public class JsonObject : JsonValue, IEnumerable<KeyValuePair<string, JsonValue>>
    {
        readonly Dictionary<string, JsonValue> _map = new Dictionary<string, JsonValue>();
        readonly List<string> _order = new List<string>();
        public JsonObject(params KeyValuePair<string, JsonValue>[] items) { foreach (var i in items) Add(i.Key, i.Value); }
        public override JsonType JsonType => JsonType.Object;
        public int Count => _map.Count;
        public JsonValue this[string key] { get => _map[key]; set { if (!_map.ContainsKey(key)) _order.Add(key); _map[key] = value; } }
        public void Add(string key, JsonValue value) { _map.Add(key, value); _order.Add(key); }
        public bool ContainsKey(string key) => _map.ContainsKey(key);
        public bool Remove(string key) { _order.Remove(key); return _map.Remove(key); }
        public IEnumerator<KeyValuePair<string, JsonValue>> GetEnumerator() { foreach (var k in _order) yield return new KeyValuePair<string, JsonValue>(k, _map[k]); }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        internal override JToken ToToken()
        {
            var o = new JObject();
            foreach (var k in _order) o[k] = _map[k]?.ToToken() ?? JValue.CreateNull();
            return o;
        }
    }

    public class JsonArray : JsonValue, IList<JsonValue>
    {
        readonly List<JsonValue> _list = new List<JsonValue>();
        public JsonArray(params JsonValue[] items) { _list.AddRange(items); }
        public override JsonType JsonType => JsonType.Array;
        public int Count => _list.Count;
        public bool IsReadOnly => false;
        public JsonValue this[int index] { get => _list[index]; set => _list[index] = value; }
        public void Add(JsonValue item) => _list.Add(item);
        public void Clear() => _list.Clear();
        public bool Contains(JsonValue item) => _list.Contains(item);
        public void CopyTo(JsonValue[] array, int arrayIndex) => _list.CopyTo(array, arrayIndex);
        public int IndexOf(JsonValue item) => _list.IndexOf(item);
        public void Insert(int index, JsonValue item) => _list.Insert(index, item);
        public bool Remove(JsonValue item) => _list.Remove(item);
        public void RemoveAt(int index) => _list.RemoveAt(index);
        public IEnumerator<JsonValue> GetEnumerator() => _list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        internal override JToken ToToken()
        {
            var a = new JArray();
            foreach (var v in _list) a.Add(v?.ToToken() ?? JValue.CreateNull());
            return a;
        }
    }
}
