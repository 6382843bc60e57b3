/*
 * Draws a two-state dot by showing one of two images: SetSelected shows circleFilled and hides
 * circleEmpty, and SetUnselected does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPointSelector : MonoBehaviour {

    public enum TYPE_SELECTOR { MODE_AR, NULL};
    public Image circleFilled;
    public Image circleEmpty;
    public TYPE_SELECTOR type;

    public void SetSelected()
    {
        circleFilled.gameObject.SetActive(true);
        circleEmpty.gameObject.SetActive(false);
    }

    public void SetUnselected()
    {
        circleFilled.gameObject.SetActive(false);
        circleEmpty.gameObject.SetActive(true);
    }



}
