// Stand-in for UnityEngine.JsonUtility: System.Text.Json, limited to the fields Unity serializes
// (public or [SerializeField], never static, readonly, [NonSerialized] or properties).
// UnityEngine.Object references are written as null and ignored on read; enums are numbers; a null
// string, array or list is written as "" or [], as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { KeepUnityFields } },
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        /// <summary>Fields missing from the JSON keep their initial values.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) throw new ArgumentException("JSON text is empty", nameof(json));
            return JsonSerializer.Deserialize<T>(json, options);
        }

        /// <summary>Unity's rule for which fields are serialized (also used by Instantiate).</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stopAt)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != stopAt; t = t.BaseType) chain.Add(t);
            chain.Reverse();
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    yield return f;
                }
        }

        static bool HoldsUnityObjects(Type t)
        {
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return HoldsUnityObjects(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return HoldsUnityObjects(t.GetGenericArguments()[0]);
            return false;
        }

        /// <summary>What Unity writes for a null string, array or list: "" or [].</summary>
        static Func<object> EmptyValue(Type t)
        {
            if (t == typeof(string)) return () => "";
            if (t.IsArray) return () => Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return () => Activator.CreateInstance(t);
            return null;
        }

        static void KeepUnityFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            bool unityObject = typeof(Object).IsAssignableFrom(info.Type);
            foreach (FieldInfo f in SerializedFields(info.Type, null))
            {
                // A script (the root object only) gives its own fields, not the engine's.
                if (unityObject && f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                JsonPropertyInfo p;
                if (HoldsUnityObjects(f.FieldType))
                {
                    p = info.CreateJsonPropertyInfo(typeof(object), f.Name);
                    p.Get = _ => null;
                }
                else
                {
                    FieldInfo field = f;
                    Func<object> empty = EmptyValue(f.FieldType);
                    p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    p.Get = empty == null ? field.GetValue : o => field.GetValue(o) ?? empty();
                    p.Set = field.SetValue;
                }
                info.Properties.Add(p);
            }
            Type type = info.Type;
            if (info.CreateObject == null && !type.IsAbstract && !type.IsInterface && !unityObject)
            {
                if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
                    info.CreateObject = () => Activator.CreateInstance(type, true);
                else
                    info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(type);
            }
        }
    }
}
