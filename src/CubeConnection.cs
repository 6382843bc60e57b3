using UnityEngine;

/// <summary>
/// Draws a connection object between cubes a and b, stretched to the distance between them.
/// </summary>
public class CubeConnection : MonoBehaviour
{
    public GameObject a;
    public GameObject b;
    public GameObject connectionInScene;
    public char letterA;
    public char letterB;
    public Vector3 offset;

    // `a` and `b` are the connected cubes
    // `connectionInScene` is the connection object placed in the AR scene
    void Start()
    {
        offset = new Vector3(0, -0.5f, 0);
    }

    // places the connection between both cubes and stretches it to their distance
    void Update()
    {
        if (a != null && b != null)
        {
            // Offsets are applied in each cube's parent space, so the line follows the marker's
            // rotation and scale.
            Vector3 aPosition = a.transform.parent.transform.localToWorldMatrix.MultiplyPoint(offset);
            Vector3 bPosition = b.transform.parent.transform.localToWorldMatrix.MultiplyPoint(offset);

            transform.position = (aPosition + bPosition) * 0.5f;
            transform.LookAt(bPosition);
            // The object is oriented toward b, so scaling z by the distance spans the gap. For
            // example, cubes 3 units apart give z = 3 and _Len = 0.3.
            transform.localScale = new Vector3(1, 1, (bPosition - aPosition).magnitude);
        }

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (var item in renderers)
        {
            item.material.SetFloat("_Len", transform.localScale.z * 0.1f);
        }
    }
}
