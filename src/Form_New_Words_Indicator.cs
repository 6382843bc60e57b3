/*
 * Shows syllable circles under a card. Awake makes every child square at the parent's height and
 * hides it. Init then shows the first amount circles and tints only the first one; with amount 3,
 * three circles appear and the first takes the color.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Form_New_Words_Indicator : MonoBehaviour
{
    private RectTransform rectParent;
    List<Image> circles = new List<Image>();

    private void Awake()
    {
        rectParent = GetComponent<RectTransform>();
        foreach (Transform t in transform)
        {
            t.GetComponent<RectTransform>().sizeDelta = new Vector2(rectParent.sizeDelta.y, rectParent.sizeDelta.y);
            circles.Add(t.GetComponent<Image>());
        }

        foreach (Image i in circles)
        {
            i.gameObject.SetActive(false);
        }
    }

    public void Init(Color32 color, int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            circles[i].gameObject.SetActive(true);
            if (i == 0)
                circles[i].color = color;
        }
    }
}
