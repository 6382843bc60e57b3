// Stands in for UnityEngine.JsonUtility, handing on to Newtonsoft.Json with Unity's rules (public and [SerializeField] fields, no properties).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject)
                     && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), true) && !f.IsInitOnly
                            && !members.Any(m => m.Name == f.Name))
                            members.Add(f);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                if (p.PropertyType == typeof(string)) p.ValueProvider = new EmptyForNull(p.ValueProvider);
                else if (IsList(p.PropertyType)) p.ValueProvider = new EmptyListForNull(p.ValueProvider, p.PropertyType);
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && !objectType.IsAbstract)
                    c.DefaultCreator = () => Unnulled(New(objectType), 0);
                return c;
            }
        }

        // Unity writes a null string field as "".
        class EmptyForNull : IValueProvider
        {
            readonly IValueProvider m_Inner;
            public EmptyForNull(IValueProvider inner) { m_Inner = inner; }
            public object GetValue(object target) => m_Inner.GetValue(target) ?? "";
            public void SetValue(object target, object value) => m_Inner.SetValue(target, value);
        }

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Culture = System.Globalization.CultureInfo.InvariantCulture,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            // An array, list or primitive passed straight in is written by Newtonsoft as a JSON
            // array or bare value here, whereas Unity's JsonUtility handles only objects with
            // fields at the top level and writes "{}" for an array.
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            // A top-level JSON array or primitive is read here into an array, list or primitive
            // type, while Unity's JsonUtility throws an ArgumentException saying the JSON must
            // represent an object type.
            return JsonConvert.DeserializeObject(json, type, Settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
        }
    }
}
