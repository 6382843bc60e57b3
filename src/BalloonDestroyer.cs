/*
 * Destroys any object tagged Balloon when its collision with this object ends.
 */
using UnityEngine;

public class BalloonDestroyer : MonoBehaviour
{
    void OnCollisionExit(Collision collision)
    {
        Debug.Log("Collision Detected");

        if (collision.gameObject.tag == "Balloon")
        {
            Object.Destroy(collision.gameObject);
        }
    }
}
