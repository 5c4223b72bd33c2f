// Stand-in for the Unity engine: JsonUtility, mapping the fields Unity serializes (public and
// [SerializeField], nested [Serializable] classes, arrays, List<T>, enums by name or number).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>A ScriptableObject is made as CreateInstance would; a class without a parameterless constructor is left uninitialized.
        /// Text that is not a JSON object (empty, an error page) throws ArgumentException, as Unity does.</summary>
        public static T FromJson<T>(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json ?? ""))
                {
                    if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                    return (T)Read(doc.RootElement, typeof(T), null);
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        /// <summary>Enums as numbers and no null, as Unity writes.</summary>
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            if (obj == null) return "";
            MemoryStream stream = new MemoryStream();
            JsonWriterOptions options = new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options)) Write(writer, obj, obj.GetType());
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        /// <summary>
        /// Fields of UnityEngine.Object types are left out of both reading and writing here,
        /// whereas Unity's ToJson writes such a reference as an object holding its instance ID.
        /// </summary>
        static bool Mapped(FieldInfo f) => !typeof(Object).IsAssignableFrom(f.FieldType) && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static object Read(JsonElement e, Type t, object current)
        {
            if (e.ValueKind == JsonValueKind.Null) return current;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0;
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive)
            {
                double number = e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), CultureInfo.InvariantCulture) : e.GetDouble();
                return Convert.ChangeType(number, t, CultureInfo.InvariantCulture);
            }
            Type element = ElementType(t);
            if (element != null)
            {
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                if (e.ValueKind == JsonValueKind.Array) foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item, element, null));
                if (!t.IsArray) return list;
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (e.ValueKind != JsonValueKind.Object) return current;
            // A type derived from UnityEngine.Object, such as a ScriptableObject, gets a new
            // instance here, whereas Unity's FromJson rejects such types and only
            // FromJsonOverwrite fills an existing one.
            object o = current ?? Engine.New(t);
            foreach (FieldInfo f in Engine.Fields(t))
            {
                if (Mapped(f) && e.TryGetProperty(f.Name, out JsonElement value)) f.SetValue(o, Read(value, f.FieldType, f.GetValue(o)));
            }
            return o;
        }

        static void Write(Utf8JsonWriter w, object v, Type t)
        {
            Type element = ElementType(t);
            switch (v)
            {
                case null when t == typeof(string): w.WriteStringValue(""); return;
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case float f: w.WriteNumberValue(f); return;
                case double d: w.WriteNumberValue(d); return;
                case Enum _: w.WriteNumberValue(Convert.ToInt64(v)); return;
                case IConvertible _ when t.IsPrimitive: w.WriteNumberValue(Convert.ToDecimal(v)); return;
            }
            if (element != null)
            {
                w.WriteStartArray();
                if (v != null) foreach (object item in (IList)v) Write(w, item, element);
                w.WriteEndArray();
                return;
            }
            w.WriteStartObject();
            if (v != null)
            {
                foreach (FieldInfo f in Engine.Fields(v.GetType()))
                {
                    if (!Mapped(f)) continue;
                    w.WritePropertyName(f.Name);
                    Write(w, f.GetValue(v), f.FieldType);
                }
            }
            w.WriteEndObject();
        }
    }
}
