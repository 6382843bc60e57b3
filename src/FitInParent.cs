using UnityEngine;

/// <summary>
/// Shrinks this element uniformly so its width never exceeds its parent's, and restores scale 1
/// otherwise. This is checked every frame.
/// </summary>
public class FitInParent : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        RectTransform rectTransform = (GetComponent<RectTransform>());
        RectTransform parentTransform = (rectTransform.parent.GetComponent<RectTransform>());
        if (rectTransform.rect.width > parentTransform.rect.width)
        {
            // For example, a 300-wide element inside a 200-wide parent is scaled to about 0.67.
            rectTransform.localScale = Vector3.one * (parentTransform.rect.width / rectTransform.rect.width);
        }
        else
        {
            rectTransform.localScale = Vector3.one;
        }
    }
}
