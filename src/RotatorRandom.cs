using UnityEngine;

public class RotatorRandom : MonoBehaviour {

    private Vector3 velocity;

    // Use this for initialization
    void Start () {
        // Random angular velocity of up to 60 degrees per second on each axis, fixed for the
        // object's lifetime.
        velocity = new Vector3(
            Random.Range(-60f, 60f),
            Random.Range(-60f, 60f),
            Random.Range(-60f, 60f)
        );
    }
	
	// Update is called once per frame
	void Update () {
        // Scaling by deltaTime keeps the rotation speed independent of frame rate.
        transform.Rotate(velocity * Time.deltaTime);
    }
}
