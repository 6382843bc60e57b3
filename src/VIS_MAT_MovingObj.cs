/*
 * Drives a coloured object that drifts around an area and vanishes when clicked, reporting the
 * click to the colour-mixer challenge. Init colours the mesh, places the object at the midpoint of
 * a randomly chosen edge and sets its scale. It also builds nine push targets at the centre, the
 * edge midpoints and the corners. Update then alternates between pushing the object toward a
 * target and picking a new one.
 */
using Colormix;
using UnityEngine;

public class VIS_MAT_MovingObj : MonoBehaviour {

    Rigidbody m_rigidbody;
    Vector3[] pushTargets;
    Vector3 pushTarget;

    MeshRenderer mesh;

    public ColorObject colorObject;

    bool complete = false;

    private void Awake() {
        m_rigidbody = GetComponent<Rigidbody>();
        mesh = GetComponent<MeshRenderer>();

        // A Rigidbody is added if missing. It is set non-kinematic with no gravity so that
        // AddForce moves the object freely.
        if (m_rigidbody == null) m_rigidbody = gameObject.AddComponent<Rigidbody>();
        m_rigidbody.useGravity = false;
        m_rigidbody.isKinematic = false;
        m_rigidbody.interpolation = RigidbodyInterpolation.None;
    }

    public void Init(float w, float h, ColorObject col, float scale = 0) {
        colorObject = col;
        if(mesh != null)mesh.material.color = colorObject.GetColor();

        // For example, w = 800 gives 8 world units.
        float mainMovementAreaX = w / 100;
        float mainMovementAreaY = h / 100;

        int offsetX = 0;
        int offsetY = 0;

        // Range returns 0 to 99, so 49 of the 100 values place the object on a left or right edge
        // and the rest on a top or bottom edge.
        if(Random.Range(0, 100) > 50) {
            offsetX = Random.Range(0,100) > 50 ? 1 : -1;
        } else {
            offsetY = Random.Range(0, 100) > 50 ? 1 : -1;
        }

        Vector3 initPos = new Vector3(mainMovementAreaX * offsetX, mainMovementAreaY * offsetY);

        transform.position = initPos;
        // A scale of 0 means the default size of 2.
        transform.localScale = scale == 0 ? Vector3.one * 2f : Vector3.one * scale;

        pushTargets = new Vector3[] { Vector3.zero,
                                new Vector3(mainMovementAreaX, 0), 
                                new Vector3(0, mainMovementAreaY),
                                new Vector3(mainMovementAreaX, mainMovementAreaY),
                                new Vector3(-mainMovementAreaX, 0), 
                                new Vector3(0, -mainMovementAreaY),
                                new Vector3(-mainMovementAreaX, -mainMovementAreaY),
                                new Vector3(mainMovementAreaX, -mainMovementAreaY),
                                new Vector3(-mainMovementAreaX, mainMovementAreaY)};

        complete = false;
    }

    // Update is called once per frame
    void Update() {
        // Time.time % 2 rounds to 0 only during roughly the first half second of each two-second
        // cycle. During that time the object is pushed toward the target picked on the last frame
        // before it. Every other frame picks a new random target.
        if(Mathf.RoundToInt((Time.time % 2)) == 0) {
            Vector3 dir = (pushTarget - transform.position);
            m_rigidbody.AddForce(dir * 0.8f);
        } else {
            // The target is halved; for example, a corner at (8, 6) becomes (4, 3).
            pushTarget = pushTargets[Random.Range(0, pushTargets.Length)] / 2;
        }
    }

    private void OnMouseDown() {
        if (complete) return;
        Challenge_VIS_MAT_Color_Mixer.instance.MinigameValidateTouch(this);
        // The object is marked complete and deactivated so it is validated only once.
        complete = true;
        gameObject.SetActive(false);
    }
}
