/*
 * Labels and colours a target box. Set stores the group id that GetBox matches against, writes it
 * on the TextMesh, tints each direct child named "box" and activates the object.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class Machine_Box : MonoBehaviour
{
    public string id;
    public TextMesh text;

    List<MeshRenderer> toPaint = new List<MeshRenderer>();

    public void Set(string tx, Color32 col)
    {
        id = tx;
        text.text = tx;
        // Only direct children are searched, not deeper descendants.
        foreach (Transform child in transform)
        {
            if (child.name == "box")
            {
                toPaint.Add(child.GetComponent<MeshRenderer>());
            }
        }

        foreach (MeshRenderer mr in toPaint)
        {
            Debug.Log("<challenge> - PAINT");
            mr.material.color = col;
        }
        gameObject.SetActive(true);
    }
}
