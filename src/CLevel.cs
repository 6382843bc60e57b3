/*
 * Base for levels that drive a timed ESequence from Update and turn world points into positions on
 * a canvas.
 */
using UnityEngine;

public class CLevel : Experience
{
    ESequence seq;

    public Canvas canvas;
    public Camera cam;

    public virtual float OnWin()
    {
        return 2;
    }

    public static Vector3[] toV3(GameObject[] p)
    {
        Vector3[] q = new Vector3[p.Length];

        for (int i = 0; i < p.Length; i++)
        {
            q[i] = p[i].transform.position;
        }

        return q;
    }

    public Vector3 w2canvas(Vector3 p)
    {
        RectTransform CanvasRect = canvas.GetComponent<RectTransform>();
        Vector2 v = cam.WorldToViewportPoint(p);

        // Viewport coordinates run from 0 to 1, so scaling by the canvas size and subtracting half
        // gives an offset from the canvas centre; e.g. viewport (1, 0) on an 800×600 canvas gives
        // (400, -300), with z left at 0.
        return new Vector2(((v.x * CanvasRect.sizeDelta.x) - CanvasRect.sizeDelta.x * 0.5f), ((v.y * CanvasRect.sizeDelta.y) - CanvasRect.sizeDelta.y * 0.5f));
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    public void PlaySequence(ESequence se)
    {
        seq = se;
        seq.Play();
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        if (seq != null) seq.Update();
    }
}
