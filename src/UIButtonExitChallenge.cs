using UnityEngine;

public class UIButtonExitChallenge : Challenge {

    public GameObject contButtons;

    void Start() {
        ResizeView();
    }

    void ResizeView() {
        // Reads the width even though the variable is named height; both branches include 145, and
        // the first one wins there.
        int height = (int) this.GetComponent<RectTransform>().rect.width;
        if (height <= 145) {
            contButtons.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        } else if (height >= 145 && height <= 200) {
            contButtons.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        }
    }
}
