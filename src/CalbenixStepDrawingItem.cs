/*
 * A list item that holds an image, a label and an index; Touch runs whatever OnSelect callback has
 * been assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CalbenixStepDrawingItem : MonoBehaviour
{

    public Image imageObject;
    public Text textObject;
    public int index = 0;

    public Action OnSelect;

    public void Touch() {
        OnSelect(); 
    }
}
