// Stand-in for Unity's JsonUtility: JSON of an object's public fields and [SerializeField] fields (not properties,
// not [NonSerialized]), nested [Serializable] classes and lists included; System.Text.Json underneath.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions _Options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityFields } }
        };

        private static void UnityFields(JsonTypeInfo info)
        {
            // Types that are not plain objects, dictionaries included, keep System.Text.Json's own
            // handling, so a Dictionary is written as a JSON object, while Unity's JsonUtility
            // leaves dictionaries out.
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            info.Properties.Clear();
            for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                        continue;
                    JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    p.Get = f.GetValue;
                    p.Set = f.SetValue;
                    info.Properties.Add(p);
                }
            }
            if (info.CreateObject == null && !info.Type.IsAbstract)
                info.CreateObject = () => Activator.CreateInstance(info.Type, true);
        }

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), _Options); }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, _Options); }
    }
}
