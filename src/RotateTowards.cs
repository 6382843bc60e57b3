using UnityEngine;

/// <summary>
/// Turns this transform each frame to face target, easing at speed (higher is quicker).
/// </summary>
public class RotateTowards : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void Update()
    {
        if (target == null)
            return;

        Vector3 dir = target.position - transform.position;
        if (dir == Vector3.zero)
            return;

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), speed * Time.deltaTime);
    }
}
