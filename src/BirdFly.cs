/*
 * Flies a bird in a straight line with randomly mirrored X and Y offsets, removing it after twice
 * its duration.
 */
using UnityEngine;

public class BirdFly : MonoBehaviour
{

    public Vector3 maxAbsDistance;
    public float duration;

    Transform t;

    Vector3 direction;
    float flightTime;

    void Start()
    {
        t = transform;

        float x = UnityEngine.Random.Range(0f, 1f) > 0.5f ? maxAbsDistance.x : -maxAbsDistance.x;
        float y = UnityEngine.Random.Range(0f, 1f) > 0.5f ? maxAbsDistance.y : -maxAbsDistance.y;

        direction = new Vector3(x, y, maxAbsDistance.z);
    }

    // Update is called once per frame
    void Update()
    {
        // Covers maxAbsDistance once per duration; the bird goes twice that before removal.
        t.Translate(direction * Time.deltaTime / duration);
        flightTime += Time.deltaTime;

        if(flightTime > duration * 2)
        {
            Destroy(gameObject);
        }
    }
}
