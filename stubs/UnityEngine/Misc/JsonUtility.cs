// Stand-in for UnityEngine.JsonUtility (Unity engine): FromJson with Unity's rules (public and [SerializeField] fields, unknown keys ignored, missing keys keep their defaults, top level must be an object).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        private static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // Only arrays, primitives and strings are refused here. A type derived from
            // UnityEngine.Object is still created with its constructor and filled, whereas Unity's
            // FromJson throws for such types.
            if (type.IsArray || type.IsPrimitive || type == typeof(string))
                throw new ArgumentException("JSON must represent an object type.");
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new ArgumentException("JSON must represent an object type.");
                object target = Activator.CreateInstance(type);
                Fill(target, doc.RootElement);
                return target;
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            var seen = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), true)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (seen.Add(f.Name)) yield return f;
                }
            }
        }

        private static void Fill(object target, JsonElement obj)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (!obj.TryGetProperty(f.Name, out JsonElement value)) continue;
                if (TryConvert(value, f.FieldType, f.GetValue(target), out object converted))
                    f.SetValue(target, converted);
            }
        }

        private static bool IsSerializableClass(Type t) =>
            !t.IsAbstract && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null) &&
            (t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace == "UnityEngine");

        private static bool TryConvert(JsonElement value, Type type, object existing, out object result)
        {
            result = null;
            switch (value.ValueKind)
            {
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return false;
            }

            if (type == typeof(string))
            {
                if (value.ValueKind == JsonValueKind.String) { result = value.GetString(); return true; }
                result = value.GetRawText();
                return true;
            }
            if (type == typeof(bool))
            {
                if (value.ValueKind == JsonValueKind.True || value.ValueKind == JsonValueKind.False) { result = value.GetBoolean(); return true; }
                if (value.ValueKind == JsonValueKind.Number) { result = value.GetDouble() != 0.0; return true; }
                return false;
            }
            if (type.IsEnum)
            {
                if (value.ValueKind == JsonValueKind.Number)
                {
                    result = Enum.ToObject(type, (long)value.GetDouble());
                    return true;
                }
                return false;
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                double d;
                if (value.ValueKind == JsonValueKind.Number) d = value.GetDouble();
                else if (value.ValueKind == JsonValueKind.String && double.TryParse(value.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double parsed)) d = parsed;
                else if (value.ValueKind == JsonValueKind.True) d = 1;
                else if (value.ValueKind == JsonValueKind.False) d = 0;
                else return false;
                if (type == typeof(float)) result = (float)d;
                else if (type == typeof(double)) result = d;
                else if (type == typeof(decimal)) result = (decimal)d;
                else if (type == typeof(long) && value.ValueKind == JsonValueKind.Number && value.TryGetInt64(out long l)) result = l;
                else result = Convert.ChangeType(Math.Truncate(d), type, CultureInfo.InvariantCulture);
                return true;
            }
            if (type.IsArray)
            {
                if (value.ValueKind != JsonValueKind.Array) return false;
                Type et = type.GetElementType();
                var items = new List<object>();
                foreach (JsonElement e in value.EnumerateArray())
                    items.Add(TryConvert(e, et, null, out object item) ? item : DefaultElement(et));
                Array arr = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                result = arr;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (value.ValueKind != JsonValueKind.Array) return false;
                Type et = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in value.EnumerateArray())
                    list.Add(TryConvert(e, et, null, out object item) ? item : DefaultElement(et));
                result = list;
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type)) return false;
            if (value.ValueKind == JsonValueKind.Object && IsSerializableClass(type))
            {
                object target = existing ?? Activator.CreateInstance(type);
                Fill(target, value);
                result = target;
                return true;
            }
            return false;
        }

        private static object DefaultElement(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (IsSerializableClass(t)) return Activator.CreateInstance(t);
            return null;
        }
    }
}
