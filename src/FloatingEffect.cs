using UnityEngine;

/// <summary>
/// Makes the object float up and down along its own up axis: its velocity is
/// amplitude * cos(speed * time) units per second, so it swings over 2 * amplitude / speed units.
/// </summary>
public class FloatingEffect : MonoBehaviour
{
    public float amplitude;
    public float speed;

    void Update()
    {
        transform.Translate(Vector3.up * Mathf.Cos(Time.time * speed) * amplitude * Time.deltaTime);
    }
}
