// Stand-in for Unity's JsonUtility (engine not available here). Serialized fields are the public ones
// and those marked [SerializeField] (not static, readonly or [NonSerialized]), matched by name.
// Values: strings, bools, numbers, enums (name or number), arrays, List<T>, nested [Serializable]
// classes and structs (Vector2, Color, ...). References to engine objects are left alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            var obj = Activator.CreateInstance(type);
            SerializedFields.Fill(obj, SerializedFields.Parse(json));
            return obj;
        }

        public static string ToJson(object obj, bool prettyPrint = false) =>
            SerializedFields.Write(obj.GetType(), obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
    }

    /// <summary>The field rules shared by JsonUtility and Resources.</summary>
    internal static class SerializedFields
    {
        static readonly JsonDocumentOptions documentOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        internal static JsonObject Parse(string json) => (JsonObject)JsonNode.Parse(json, null, documentOptions);

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine" && typeof(Object).IsAssignableFrom(t)) yield break;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Supported(f.FieldType))
                        yield return f;
            }
        }

        static bool Supported(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && Supported(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Supported(t.GetGenericArguments()[0]))
            || (!t.IsGenericType && !t.IsArray && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t)
                && ((t.Attributes & TypeAttributes.Serializable) != 0 || t.Namespace == "UnityEngine"));

        internal static void Fill(object target, JsonObject json)
        {
            foreach (var f in Fields(target.GetType()))
                if (json.TryGetPropertyValue(f.Name, out var node))
                    f.SetValue(target, Read(f.FieldType, node, f.GetValue(target)));
        }

        static object Read(Type type, JsonNode node, object existing)
        {
            if (typeof(Object).IsAssignableFrom(type)) return existing;
            if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node.GetValue<JsonElement>().ValueKind == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
            if (type == typeof(bool)) return node.GetValue<bool>();
            if (type.IsEnum)
            {
                var e = node.GetValue<JsonElement>();
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString(), true) : Enum.ToObject(type, e.GetInt64());
            }
            if (type.IsPrimitive) return Convert.ChangeType(decimal.Parse(node.ToJsonString(), NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            if (type == typeof(LayerMask) && node is JsonValue) return (LayerMask)node.GetValue<int>();
            if (type.IsArray)
            {
                var items = node.AsArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(Read(type.GetElementType(), items[i], null), i);
                return array;
            }
            if (type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in node.AsArray()) list.Add(Read(type.GetGenericArguments()[0], item, null));
                return list;
            }
            var obj = existing ?? Activator.CreateInstance(type);
            Fill(obj, node.AsObject());
            return obj;
        }

        internal static JsonNode Write(Type type, object value)
        {
            // A null field of a [Serializable] class or struct type is written as JSON null here,
            // unlike Unity, which writes such a field as an object holding the type's default
            // field values.
            if (value == null) return type == typeof(string) ? JsonSerializer.SerializeToNode("") : type.IsArray || type.IsGenericType ? new JsonArray() : null;
            if (type == typeof(string) || type == typeof(bool) || type.IsPrimitive) return JsonSerializer.SerializeToNode(value, type);
            if (type.IsEnum) return JsonSerializer.SerializeToNode(Convert.ToInt64(value));
            if (type.IsArray || type.IsGenericType)
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                return new JsonArray(((IEnumerable)value).Cast<object>().Select(v => Write(elementType, v)).ToArray());
            }
            var json = new JsonObject();
            foreach (var f in Fields(value.GetType()))
                if (!typeof(Object).IsAssignableFrom(f.FieldType)) json[f.Name] = Write(f.FieldType, f.GetValue(value));
            return json;
        }
    }
}
