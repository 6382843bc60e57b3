using UnityEngine;

/// <summary>
/// The leaf an ant carries: it keeps to the ant's back, at offset in the ant's local space, and
/// turns with it.
/// </summary>
public class VIS_Positive_Negative_Leaf : MonoBehaviour
{
    public Vector3 offset = new Vector3(0f, 0.05f, 0f);

    public void UpdatePosition(VIS_Positive_Negative_Ant ant)
    {
        Transform a = ant.transform;
        transform.position = a.position + a.rotation * offset;
        transform.rotation = a.rotation;
    }
}
