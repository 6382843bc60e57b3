// Stand-in for the Layout Group 3D asset's LayoutGroup3D: while enabled, lines its children up along X, centred on it.
using UnityEngine;

public class LayoutGroup3D : MonoBehaviour
{
    public Vector3 ElementDimensions = Vector3.one;
    public float Spacing;

    private void Update()
    {
        int count = transform.childCount;
        float step = ElementDimensions.x + Spacing;
        for (int i = 0; i < count; i++)
            transform.GetChild(i).localPosition = new Vector3((i - (count - 1) * 0.5f) * step, 0f, 0f);
    }
}
