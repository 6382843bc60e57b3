// Stands in for UnityEngine.JsonUtility: the Unity serializer keeps no serialized list, array or [Serializable] class field null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        // Unity's serializer nests at most 10 levels.
        const int MaxDepth = 10;

        /// <summary>Gives each null serialized list, array and [Serializable] class field of a new object an empty one, as Unity reads a field the JSON lacks.</summary>
        static object Unnulled(object o, int depth)
        {
            if (depth >= MaxDepth) return o;
            for (var t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsDefined(typeof(NonSerializedAttribute), true) || f.IsInitOnly || f.GetValue(o) != null) continue;
                    var type = f.FieldType;
                    if (type.IsArray && type.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(type.GetElementType(), 0));
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(type));
                    else if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type)
                             && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                        f.SetValue(o, Unnulled(Activator.CreateInstance(type, true), depth + 1));
                }
            return o;
        }
    }
}
