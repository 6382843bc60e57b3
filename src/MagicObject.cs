/*
 * Launches a spawned object as a physics body. Start adds a Rigidbody, sets its velocity in a
 * random direction within a cone around cone_dir, and randomises its rotation. Update then grows
 * the object from zero to its starting scale over lifetime seconds and destroys it afterwards. The
 * spawner sets the public fields before Start runs.
 */
using UnityEngine;

public class MagicObject : MonoBehaviour
{
    public float cone_aperture = 1f;
    public float force = 10;
    public float lifetime;

    Rigidbody rb;
    Vector3 start_scale;
    float time;
    public Vector3 cone_dir;


    void Start()
    {
        cone_dir = cone_dir.normalized;
        rb = this.gameObject.AddComponent<Rigidbody>();
        time = 0;
        start_scale = transform.localScale;

        // Compute cone velocity

        Vector3 cross = Vector3.Cross(cone_dir, new Vector3(0, 1, 0));
        // When cone_dir is parallel to world up, the cross product is zero, so the X axis is used
        // as a perpendicular instead.
        if (cross.magnitude < 1e-8)
        {
            cross = new Vector3(1, 0, 0);
        }
        cross = cross / cross.magnitude;
        Vector3 cross2 = Vector3.Cross(cross, cone_dir).normalized;

        float a = UnityEngine.Random.Range(-180f, 180f);
        float mag = UnityEngine.Random.Range(0f, 1f) * cone_aperture;

        // cross and cross2 are unit axes perpendicular to cone_dir. An offset of length mag, at
        // angle a, is added to cone_dir. A mag of 0 launches straight along cone_dir; an aperture
        // of 0.5 tilts by at most half a unit.
        Vector3 v = cone_dir
                    + cross * Mathf.Cos(a) * mag
                    + cross2 * Mathf.Sin(a) * mag;

        rb.velocity = v * force;

        transform.localScale = new Vector3(0, 0, 0);
        transform.rotation = UnityEngine.Random.rotation;
    }

    void Update()
    {
        // time is the fraction of lifetime elapsed. With a lifetime of 2, it rises by 0.5 per
        // second, and the object is destroyed on the first frame after 2 seconds.
        time += Time.deltaTime / lifetime;
        transform.localScale = start_scale * time;
        if (time > 1)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
