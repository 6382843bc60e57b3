/*
 * Waits 0.2 seconds after start, then passes this object's RectTransform to
 * UIViewsController.instance.SafeAreaY if both exist.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SafeZone : MonoBehaviour
{
    IEnumerator Start()
    {
        RectTransform rect = GetComponent<RectTransform>();
        if (rect != null)
        {
            yield return new WaitForSeconds(0.2f);

            if (UIViewsController.instance != null)
            {
                UIViewsController.instance.SafeAreaY(rect);
            }
        }
    }
}
