/*
 * Collects, depth first, every transform in a hierarchy whose tag matches any given tag, including
 * the start node; the GameObject overload maps the result to game objects.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public static class TransformExtensions
{
    public static List<Transform> FindChildrenByTag(this Transform transform, params string[] tags)
    {
        List<Transform> children = new List<Transform>();

        // Descendants are added before the node itself, so for a parent and a child both tagged A
        // the list is child, then parent.
        foreach (var child in transform.Cast<Transform>().ToList())
        {
            children.AddRange(child.FindChildrenByTag(tags));
        }
        if (tags.Any(tag => tag == transform.tag))
        {
            children.Add(transform);
        }

        return children;
    }

    public static List<GameObject> FindChildrenByTag(this GameObject gameObject, params string[] tags)
    {
        return gameObject.transform.FindChildrenByTag(tags).Select(tran => tran.gameObject).Where(gameOb => gameOb != null).ToList();
    }    
}
