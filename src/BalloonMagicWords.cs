/*
 * Pushes a balloon's Rigidbody with a constant force every frame. That force changes to a new
 * random diagonal every five seconds and on each collision. force must be set before Start, as
 * BalloonGenerator does right after adding this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BalloonMagicWords : MonoBehaviour
{
    public float force;

    public int color_id;
    public int shape_id;

    Rigidbody rb;

    Vector3 vectorForce;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        StartCoroutine(ChangeDirectionCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
        rb.AddForce(vectorForce);
    }

    IEnumerator ChangeDirectionCoroutine()
    {
        while( true)
        {
            ChangeDirection();
            yield return new WaitForSeconds(5);        
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        ChangeDirection();
    }

    void ChangeDirection()
    {
        float x = Random.Range(0f, 1f) > 0.5f ? 1f : -1f;
        float y = Random.Range(0f, 1f) > 0.5f ? 1f : -1f;
        float z = Random.Range(0f, 1f) > 0.5f ? 1f : -1f;
        // Each axis gets +force or -force, so with force 5 the push is one of eight diagonals of
        // length about 8.66.
        vectorForce = new Vector3(force * x, force * y, force * z);
    }
}
