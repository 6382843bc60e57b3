// Stands in for UnityEngine.JsonUtility: the Unity serializer keeps no serialized list, array or [Serializable] class field null, and builds a type without a parameterless constructor without running one.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        // Unity's serializer nests at most 10 levels.
        const int MaxDepth = 10;

        static bool IsList(Type type) =>
            (type.IsArray && type.GetArrayRank() == 1) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));

        static object EmptyList(Type type) =>
            type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type);

        /// <summary>The parameterless constructor runs when the type has one; otherwise no constructor runs.</summary>
        static object New(Type type) =>
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);

        /// <summary>Gives each null serialized list, array and [Serializable] class field of a new object an empty one, as Unity reads a field the JSON lacks.</summary>
        static object Unnulled(object o, int depth)
        {
            if (depth >= MaxDepth) return o;
            for (var t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsDefined(typeof(NonSerializedAttribute), true) || f.IsInitOnly || f.GetValue(o) != null) continue;
                    var type = f.FieldType;
                    if (IsList(type)) f.SetValue(o, EmptyList(type));
                    else if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type)
                             && !typeof(Delegate).IsAssignableFrom(type) && !type.IsGenericTypeDefinition && !(type.Namespace ?? "").StartsWith("System"))
                        f.SetValue(o, Unnulled(New(type), depth + 1));
                }
            return o;
        }

        // Unity writes a null list or array field as [].
        class EmptyListForNull : IValueProvider
        {
            readonly IValueProvider m_Inner;
            readonly Type m_Type;
            public EmptyListForNull(IValueProvider inner, Type type) { m_Inner = inner; m_Type = type; }
            public object GetValue(object target) => m_Inner.GetValue(target) ?? EmptyList(m_Type);
            public void SetValue(object target, object value) => m_Inner.SetValue(target, value);
        }
    }
}
