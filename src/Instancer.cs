using UnityEngine;

public class Instancer : MonoBehaviour {

    public GameObject prefab;

    GameObject ob;

    /// <summary>
    /// The instance is stretched to fill this RectTransform and copies its pivot, position and
    /// rotation, with no extra size or scale, so it lines up with the placeholder.
    /// </summary>
    public void Load ()
    {
        ob = Instantiate(prefab);
        RectTransform instanceRect = ob.GetComponent<RectTransform>();
        RectTransform placeholderRect = this.GetComponent<RectTransform>();
        instanceRect.transform.SetParent(placeholderRect);
        instanceRect.anchoredPosition = placeholderRect.anchoredPosition;
        instanceRect.anchoredPosition3D= placeholderRect.anchoredPosition3D;
        // Anchors are set before the offsets and sizeDelta, because offsets are relative to the
        // anchors.
        instanceRect.anchorMax = new Vector2(1, 1);
        instanceRect.anchorMin = new Vector2(0, 0);
        instanceRect.offsetMax = new Vector2(1, 1);
        instanceRect.offsetMin = new Vector2(0, 0);
        instanceRect.pivot = placeholderRect.pivot;
        instanceRect.sizeDelta = Vector2.zero;
        instanceRect.position = placeholderRect.position;
        instanceRect.rotation = placeholderRect.rotation;
        instanceRect.localScale = Vector3.one;
    }

}
