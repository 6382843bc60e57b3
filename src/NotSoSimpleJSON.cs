using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SimpleJSON;

/// <summary>
/// Maps JSON read with SimpleJSON onto plain objects: public fields are filled by name, arrays,
/// lists and string-keyed dictionaries are built from JSON arrays and objects, and a type that
/// implements IParseable reads its own node. Keys missing from the JSON leave the field as it was.
/// </summary>
public static class NotSoSimpleJSON
{
    /// <summary>
    /// A type that reads itself from its JSON node instead of being filled field by field.
    /// </summary>
    public interface IParseable
    {
        void Parse(JSONNode json);
    }

    public static T Parse<T>(string json)
    {
        return (T)ParseValue(JSON.Parse(json), typeof(T));
    }

    public static T Parse<T>(JSONNode node)
    {
        return (T)ParseValue(node, typeof(T));
    }

    static bool IsMissing(JSONNode node)
    {
        return node == null || node.IsNull;
    }

    static object ParseValue(JSONNode node, Type type)
    {
        if (IsMissing(node))
            return type.IsValueType ? Activator.CreateInstance(type) : null;

        if (typeof(IParseable).IsAssignableFrom(type))
        {
            IParseable p = (IParseable)Activator.CreateInstance(type, true);
            p.Parse(node);
            return p;
        }

        if (type == typeof(string)) return node.Value;
        if (type == typeof(int)) return node.AsInt;
        if (type == typeof(long)) return (long)node.AsDouble;
        if (type == typeof(float)) return node.AsFloat;
        if (type == typeof(double)) return node.AsDouble;
        if (type == typeof(bool)) return node.AsBool;
        if (type.IsEnum)
        {
            if (node.IsNumber) return Enum.ToObject(type, node.AsInt);
            return Enum.Parse(type, node.Value, true);
        }
        if (type == typeof(object)) return node.Value;

        if (type.IsArray)
        {
            Type elementType = type.GetElementType();
            List<JSONNode> items = new List<JSONNode>(node.Children);
            Array array = Array.CreateInstance(elementType, items.Count);
            for (int i = 0; i < items.Count; i++)
                array.SetValue(ParseValue(items[i], elementType), i);
            return array;
        }

        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            Type valueType = type.GetGenericArguments()[1];
            IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
            foreach (string key in node.Keys)
                dictionary[key] = ParseValue(node[key], valueType);
            return dictionary;
        }

        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type elementType = type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(type);
            foreach (JSONNode child in node.Children)
                list.Add(ParseValue(child, elementType));
            return list;
        }

        object target = Activator.CreateInstance(type, true);
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.IsInitOnly || !node.HasKey(field.Name))
                continue;
            field.SetValue(target, ParseValue(node[field.Name], field.FieldType));
        }
        return target;
    }
}
