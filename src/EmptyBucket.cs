/*
 * Animates the paint inside a bucket. SetFill stores the current scale and colour as start values,
 * plus a target height fraction and a target colour, and Update blends from start to target.
 */
using UnityEngine;

public class EmptyBucket : MonoBehaviour {

    public Transform paint;

    MeshRenderer mesh;

    Color32 targetColor;
    Color32 lastColor;

    float t = 0;

    Vector3 lastFill;
    Vector3 targetFill;

    private void Awake() {
        mesh = paint.GetChild(0).GetComponent<MeshRenderer>();
    }

    // Start is called before the first frame update
    void Start(){
        paint.localScale = Vector3.zero;
        mesh.material.color = Color.white;
        SetFill(0, Color.white);
    }

    public void SetFill(int percent, Color32 col) {
        lastFill = paint.localScale;
        float p = (float)percent / 100.0f;
        // Only the Y scale follows the percentage; for example, percent 40 gives (1, 0.4, 1).
        targetFill = new Vector3(1, p, 1);

        lastColor = mesh.material.color;
        targetColor = col;

        t = 0;
    }

    // Update is called once per frame
    void Update() {
        if(t < 1) {
            // t grows by 0.3 per second, so a blend takes about 3.3 seconds. A new SetFill
            // restarts the blend from wherever the bucket currently is.
            t += Time.deltaTime * 0.3f;
        } else {
            t = 1;
        }

        mesh.material.color = Color32.Lerp(lastColor, targetColor, t);
        paint.localScale = Vector3.Lerp(lastFill, targetFill, t);
    }

}
