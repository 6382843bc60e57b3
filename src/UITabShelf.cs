/*
 * Toggles a tab's look. Active shows white text on a built-in blue banner; inactive shows grey
 * text on a white banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITabShelf : MonoBehaviour
{
    public Image imgBanner;
    public Text text;

    public Color blue;
    public Color grey;

    void Start()
    {
    }

    public void SetActived()
    {
        text.color = Color.white;
        imgBanner.color = Color.blue;
    }

    public void SetDisables()
    {
        text.color = grey;
        imgBanner.color = Color.white;
    }
}
