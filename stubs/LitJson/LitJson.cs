// Stand-in for LitJson, which the NuGet registry does not serve: JsonData, JsonMapper, JsonType and
// JsonException with the members the game calls. Parsing and writing are handed on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LitJson
{
    public enum JsonType { None, Object, Array, String, Int, Long, Double, Boolean }

    public class JsonException : Exception
    {
        public JsonException(string message) : base(message) { }
        public JsonException(string message, Exception inner) : base(message, inner) { }
    }

    public class JsonData : IDictionary, IList
    {
        private JsonType type;
        private OrderedDictionary<string, JsonData> inst_object;
        private List<JsonData> inst_array;
        private string inst_string;
        private long inst_long;
        private double inst_double;
        private bool inst_boolean;

        public JsonData() { }
        public JsonData(bool value) { type = JsonType.Boolean; inst_boolean = value; }
        public JsonData(double value) { type = JsonType.Double; inst_double = value; }
        public JsonData(int value) { type = JsonType.Int; inst_long = value; }
        public JsonData(long value) { type = JsonType.Long; inst_long = value; }
        public JsonData(string value) { type = JsonType.String; inst_string = value; }
        public JsonData(object obj)
        {
            switch (obj)
            {
                case bool b: type = JsonType.Boolean; inst_boolean = b; break;
                case int i: type = JsonType.Int; inst_long = i; break;
                case long l: type = JsonType.Long; inst_long = l; break;
                case double d: type = JsonType.Double; inst_double = d; break;
                case float f: type = JsonType.Double; inst_double = f; break;
                case string s: type = JsonType.String; inst_string = s; break;
                default: throw new ArgumentException("Unable to wrap the given object with JsonData");
            }
        }

        public bool IsArray { get { return type == JsonType.Array; } }
        public bool IsObject { get { return type == JsonType.Object; } }

        public void SetJsonType(JsonType t)
        {
            if (type == t) return;
            type = t;
            inst_object = t == JsonType.Object ? new OrderedDictionary<string, JsonData>() : null;
            inst_array = t == JsonType.Array ? new List<JsonData>() : null;
        }

        private OrderedDictionary<string, JsonData> EnsureDictionary()
        {
            if (type == JsonType.None) SetJsonType(JsonType.Object);
            if (type != JsonType.Object) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            return inst_object;
        }

        private List<JsonData> EnsureList()
        {
            if (type == JsonType.None) SetJsonType(JsonType.Array);
            if (type != JsonType.Array) throw new InvalidOperationException("Instance of JsonData is not a list");
            return inst_array;
        }

        private ICollection EnsureCollection()
        {
            if (type == JsonType.Array) return inst_array;
            if (type == JsonType.Object) return inst_object;
            throw new InvalidOperationException("The JsonData instance has to be initialized first");
        }

        private static JsonData ToJsonData(object obj)
        {
            if (obj == null) return null;
            return obj as JsonData ?? new JsonData(obj);
        }

        public int Count { get { return EnsureCollection().Count; } }

        public ICollection<string> Keys { get { return EnsureDictionary().Keys; } }

        public JsonData this[string prop_name]
        {
            get { return EnsureDictionary()[prop_name]; }
            set { EnsureDictionary()[prop_name] = value; }
        }

        public JsonData this[int index]
        {
            get
            {
                if (type == JsonType.Object) return inst_object.GetAt(index).Value;
                return EnsureList()[index];
            }
            set
            {
                if (type == JsonType.Object) inst_object.SetAt(index, value);
                else EnsureList()[index] = value;
            }
        }

        public int Add(object value)
        {
            List<JsonData> list = EnsureList();
            list.Add(ToJsonData(value));
            return list.Count - 1;
        }

        public void Clear()
        {
            if (type == JsonType.Object) inst_object.Clear();
            else if (type == JsonType.Array) inst_array.Clear();
        }

        public bool Equals(JsonData x)
        {
            if (x == null || x.type != type) return false;
            switch (type)
            {
                case JsonType.None: return true;
                case JsonType.Object: return inst_object.Equals(x.inst_object);
                case JsonType.Array: return inst_array.Equals(x.inst_array);
                case JsonType.String: return inst_string == x.inst_string;
                case JsonType.Double: return inst_double == x.inst_double;
                case JsonType.Boolean: return inst_boolean == x.inst_boolean;
                default: return inst_long == x.inst_long;
            }
        }

        public override string ToString()
        {
            switch (type)
            {
                case JsonType.Array: return "JsonData array";
                case JsonType.Object: return "JsonData object";
                case JsonType.Boolean: return inst_boolean.ToString();
                case JsonType.Double: return inst_double.ToString(CultureInfo.InvariantCulture);
                case JsonType.Int:
                case JsonType.Long: return inst_long.ToString(CultureInfo.InvariantCulture);
                case JsonType.String: return inst_string;
                default: return "Uninitialized JsonData";
            }
        }

        public string ToJson()
        {
            var buffer = new System.IO.MemoryStream();
            using (var writer = new Utf8JsonWriter(buffer, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(writer, this);
            return System.Text.Encoding.UTF8.GetString(buffer.ToArray());
        }

        internal static void Write(Utf8JsonWriter writer, JsonData data)
        {
            if (data == null) { writer.WriteNullValue(); return; }
            switch (data.type)
            {
                case JsonType.Object:
                    writer.WriteStartObject();
                    foreach (var entry in data.inst_object) { writer.WritePropertyName(entry.Key); Write(writer, entry.Value); }
                    writer.WriteEndObject();
                    break;
                case JsonType.Array:
                    writer.WriteStartArray();
                    foreach (JsonData item in data.inst_array) Write(writer, item);
                    writer.WriteEndArray();
                    break;
                case JsonType.String: writer.WriteStringValue(data.inst_string); break;
                case JsonType.Boolean: writer.WriteBooleanValue(data.inst_boolean); break;
                case JsonType.Double: writer.WriteNumberValue(data.inst_double); break;
                case JsonType.Int:
                case JsonType.Long: writer.WriteNumberValue(data.inst_long); break;
                default: writer.WriteNullValue(); break;
            }
        }

        internal static JsonData Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JsonData();
                    obj.SetJsonType(JsonType.Object);
                    foreach (JsonProperty p in element.EnumerateObject()) obj.inst_object[p.Name] = Read(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    var array = new JsonData();
                    array.SetJsonType(JsonType.Array);
                    foreach (JsonElement item in element.EnumerateArray()) array.inst_array.Add(Read(item));
                    return array;
                case JsonValueKind.String: return new JsonData(element.GetString());
                case JsonValueKind.True: return new JsonData(true);
                case JsonValueKind.False: return new JsonData(false);
                case JsonValueKind.Number:
                    int i;
                    long l;
                    string raw = element.GetRawText();
                    if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
                    {
                        if (element.TryGetInt32(out i)) return new JsonData(i);
                        if (element.TryGetInt64(out l)) return new JsonData(l);
                    }
                    return new JsonData(element.GetDouble());
                default: return null;
            }
        }

        public static implicit operator JsonData(bool data) { return new JsonData(data); }
        public static implicit operator JsonData(double data) { return new JsonData(data); }
        public static implicit operator JsonData(int data) { return new JsonData(data); }
        public static implicit operator JsonData(long data) { return new JsonData(data); }
        public static implicit operator JsonData(string data) { return new JsonData(data); }

        public static explicit operator bool(JsonData data)
        {
            if (data.type != JsonType.Boolean) throw new InvalidCastException("Instance of JsonData doesn't hold a boolean");
            return data.inst_boolean;
        }

        /// <summary>
        /// In this stub an Int or Long converts to double; in LitJson this cast throws
        /// InvalidCastException for anything but a Double.
        /// </summary>
        public static explicit operator double(JsonData data)
        {
            if (data.type == JsonType.Double) return data.inst_double;
            if (data.type == JsonType.Int || data.type == JsonType.Long) return data.inst_long;
            throw new InvalidCastException("Instance of JsonData doesn't hold a double");
        }

        /// <summary>
        /// In this stub a Double is truncated toward zero; in LitJson, casting a Double to int
        /// throws InvalidCastException.
        /// </summary>
        public static explicit operator int(JsonData data)
        {
            if (data.type == JsonType.Int || data.type == JsonType.Long) return (int)data.inst_long;
            if (data.type == JsonType.Double) return (int)data.inst_double;
            throw new InvalidCastException("Instance of JsonData doesn't hold an int");
        }

        public static explicit operator long(JsonData data)
        {
            if (data.type == JsonType.Int || data.type == JsonType.Long) return data.inst_long;
            if (data.type == JsonType.Double) return (long)data.inst_double;
            throw new InvalidCastException("Instance of JsonData doesn't hold a long");
        }

        /// <summary>
        /// In this stub a null JsonData gives null; in LitJson the cast reads the type of the null
        /// reference and throws NullReferenceException.
        /// </summary>
        public static explicit operator string(JsonData data)
        {
            if (data == null) return null;
            if (data.type != JsonType.String) throw new InvalidCastException("Instance of JsonData doesn't hold a string");
            return data.inst_string;
        }

        // IDictionary, IList and their collections
        bool IDictionary.IsFixedSize { get { return false; } }
        bool IDictionary.IsReadOnly { get { return false; } }
        ICollection IDictionary.Keys { get { return (ICollection)EnsureDictionary().Keys; } }
        ICollection IDictionary.Values { get { return (ICollection)EnsureDictionary().Values; } }
        object IDictionary.this[object key]
        {
            get { JsonData value; return EnsureDictionary().TryGetValue((string)key, out value) ? value : null; }
            set { EnsureDictionary()[(string)key] = ToJsonData(value); }
        }
        void IDictionary.Add(object key, object value) { EnsureDictionary().Add((string)key, ToJsonData(value)); }
        bool IDictionary.Contains(object key) { return EnsureDictionary().ContainsKey((string)key); }
        void IDictionary.Remove(object key) { EnsureDictionary().Remove((string)key); }
        IDictionaryEnumerator IDictionary.GetEnumerator() { return ((IDictionary)EnsureDictionary()).GetEnumerator(); }

        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = ToJsonData(value); }
        }
        bool IList.Contains(object value) { return EnsureList().Contains(ToJsonData(value)); }
        int IList.IndexOf(object value) { return EnsureList().IndexOf(ToJsonData(value)); }
        void IList.Insert(int index, object value) { EnsureList().Insert(index, ToJsonData(value)); }
        void IList.Remove(object value) { EnsureList().Remove(ToJsonData(value)); }
        void IList.RemoveAt(int index)
        {
            if (type == JsonType.Object) inst_object.RemoveAt(index);
            else EnsureList().RemoveAt(index);
        }

        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index) { EnsureCollection().CopyTo(array, index); }
        // an object enumerates its entries as DictionaryEntry, as the game's foreach over a JsonData expects
        IEnumerator IEnumerable.GetEnumerator() { return type == JsonType.Object ? ((IDictionary)inst_object).GetEnumerator() : EnsureCollection().GetEnumerator(); }
    }

    public class JsonMapper
    {
        private class JsonDataConverter : JsonConverter<JsonData>
        {
            public override JsonData Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                using (JsonDocument doc = JsonDocument.ParseValue(ref reader)) return JsonData.Read(doc.RootElement);
            }

            public override void Write(Utf8JsonWriter writer, JsonData value, JsonSerializerOptions options)
            {
                JsonData.Write(writer, value);
            }
        }

        // an untyped slot (object, an ArrayList's items) gets a plain value as LitJson gives it: int, long, double, string, bool
        private class ObjectConverter : JsonConverter<object>
        {
            public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                using (JsonDocument doc = JsonDocument.ParseValue(ref reader))
                {
                    JsonElement e = doc.RootElement;
                    int i;
                    long l;
                    switch (e.ValueKind)
                    {
                        case JsonValueKind.String: return e.GetString();
                        case JsonValueKind.True: return true;
                        case JsonValueKind.False: return false;
                        case JsonValueKind.Null: return null;
                        case JsonValueKind.Number:
                            if (e.TryGetInt32(out i)) return i;
                            if (e.TryGetInt64(out l)) return l;
                            return e.GetDouble();
                        default: return JsonData.Read(e);
                    }
                }
            }

            public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
            {
                if (value.GetType() == typeof(object)) { writer.WriteStartObject(); writer.WriteEndObject(); }
                else JsonSerializer.Serialize(writer, value, value.GetType(), options);
            }
        }

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            Converters = { new JsonDataConverter(), new ObjectConverter() },
        };

        public static JsonData ToObject(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json)) return JsonData.Read(doc.RootElement);
            }
            catch (System.Text.Json.JsonException e)
            {
                throw new JsonException(e.Message, e);
            }
        }

        public static T ToObject<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (System.Text.Json.JsonException e)
            {
                throw new JsonException(e.Message, e);
            }
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), options);
        }
    }
}
