/*
 * Grows a button by raising its layout flexible size from 0 to 1 over ad seconds after Show, and
 * shrinks it back after Hide, deactivating it at 0. Action asks par to end the current pattern.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextButton : MonoBehaviour {
    float at = 0;
    LayoutElement le;
    public ShapeFillC par;
    bool st = false;
    public float ad = 1;

    void Start() {
        le = GetComponent<LayoutElement>();

    }

    public void Action() {
        if(par) par.EndPattern();
    }

    public void Hide() {
        st = false;
    }

    public void Show() {
        st = true;
        gameObject.SetActive(true);
    }

    void Update() {
        if(st) {
            if(at < 1) {
                // Example: with ad = 2, at rises by 0.5 per second, so the button reaches full
                // size after 2 seconds.
                at += Time.deltaTime /ad;
                if(at > 1) at = 1;
                le.flexibleHeight = at;
                le.flexibleWidth = at;
                return;
            }
        } else if(at > 0) {
            at -= Time.deltaTime /ad;
            if(at < 0) {
                at = 0;
                gameObject.SetActive(false);
            }
            le.flexibleHeight = at;
            le.flexibleWidth = at;
        }

    }
}
