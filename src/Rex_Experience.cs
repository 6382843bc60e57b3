/*
 * Clones a character prefab, places it one unit down and turned 180 degrees, adds a sphere
 * collider so it can be tapped, and attaches Rex_Hub. obj must not be null.
 */
using UnityEngine;
using TMPro;

public class Rex_Experience : Letter
{
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject go = Instantiate(obj);
        SetScale(go, 1.0f, 1.0f, 1.0f);
        SetPosition(go, 0.0f, -1.0f, 0.0f);
        SetRotation(go, 0.0f, 180.0f, 0.0f);
        AddSphereCollider(go, 0.96f, 0.0f, 0.93f, 0.0f);
        go.AddComponent<Rex_Hub>();
        return go;
    }
}
