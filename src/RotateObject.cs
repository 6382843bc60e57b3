using UnityEngine;

/// <summary>
/// Spins the object about one of its own axes at speed degrees per second (negative: the other way).
/// </summary>
public class RotateObject : MonoBehaviour
{
    public enum DIRECTION { UP, RIGHT, FORWARD }

    public float speed;
    public DIRECTION dirObj;

    void Update()
    {
        Vector3 axis = dirObj == DIRECTION.UP ? Vector3.up : dirObj == DIRECTION.RIGHT ? Vector3.right : Vector3.forward;
        transform.Rotate(axis * speed * Time.deltaTime);
    }
}
