/*
 * Grows the object while fading its child graphics out over duration seconds, then deactivates it
 * and calls onEnd. ReShow puts back the starting scale, the colors and the active state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScaleAndHide : MonoBehaviour
{
    public float maxScale;
    public float duration;
    public Action onEnd;

    private float hidding = 0;
    private Vector3 initScale;
    private Color[] ecolors;
    private MaskableGraphic[] elms;
    private bool started = false;

    public void Play() {
        // Start is guarded by started, so Play and ReShow can run it before Unity does and the
        // starting scale is taken once.
        Start();
        // Colors are captured again so the fade starts from the current colors, which ReShow also
        // restores.
        for (int i = 0; i < elms.Length; i++)
            ecolors[i] = elms[i].color;
        hidding = duration;
    }

    public void ReShow() {
        Start();
        transform.localScale = initScale;
        gameObject.SetActive(true);
        for (int i = 0; i < elms.Length; i++)
            elms[i].color = ecolors[i];
    }

    void Start()
    {
        if (started) return;
        started = true;
        initScale = transform.localScale;
        elms = GetComponentsInChildren<MaskableGraphic>();
        ecolors = new Color[elms.Length];
        for (int i = 0; i < elms.Length; i++) {
            ecolors[i] = elms[i].color;
        }
    }

    void Update()
    {
        if (hidding > 0) {
            hidding = Mathf.Max(0, hidding - Time.deltaTime);


            // Progress runs from 0 to 1: with duration 2 and 0.5 s left it is 0.75, giving scale
            // initScale times (1 + 0.75 maxScale) and 25 percent alpha.
            float targetScale = (duration - hidding) / duration;
            transform.localScale = initScale * (1 + maxScale * targetScale);
            for (int i = 0; i < elms.Length; i++) {
                var nc = new Color(ecolors[i].r, ecolors[i].g, ecolors[i].b, ecolors[i].a * (1 - targetScale));
                elms[i].color = nc;
            }
            // Mathf.Max stops the countdown exactly at 0, so this runs once per Play.
            if (hidding == 0) {
                gameObject.SetActive(false);
                if (onEnd != null)
                    onEnd();
            }
        }
    }
}
