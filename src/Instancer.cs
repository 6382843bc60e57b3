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
        RectTransform ob2 = ob.GetComponent<RectTransform>();
        RectTransform squaredImage2 = this.GetComponent<RectTransform>();
        ob2.transform.SetParent(squaredImage2);
        ob2.anchoredPosition = squaredImage2.anchoredPosition;
        ob2.anchoredPosition3D= squaredImage2.anchoredPosition3D;
        // Anchors are set before the offsets and sizeDelta, because offsets are relative to the
        // anchors.
        ob2.anchorMax = new Vector2(1, 1);
        ob2.anchorMin = new Vector2(0, 0);
        ob2.offsetMax = new Vector2(1, 1);
        ob2.offsetMin = new Vector2(0, 0);
        ob2.pivot = squaredImage2.pivot;
        ob2.sizeDelta = Vector2.zero;
        ob2.position = squaredImage2.position;
        ob2.rotation = squaredImage2.rotation;
        ob2.localScale = Vector3.one;
    }

}
