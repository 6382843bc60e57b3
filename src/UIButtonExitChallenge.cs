using UnityEngine;

public class UIButtonExitChallenge : Challenge {

    public GameObject contButtons;

    void Start() {
        ResizeView();
    }

    void ResizeView() {
        // The width is truncated to whole pixels. Both branches include 145, and the first one
        // wins there.
        int width = (int) this.GetComponent<RectTransform>().rect.width;
        if (width <= 145) {
            contButtons.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        } else if (width >= 145 && width <= 200) {
            contButtons.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        }
    }
}
