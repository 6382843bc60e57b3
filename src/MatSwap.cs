using UnityEngine;

/// <summary>
/// Gives a model one of several looks: SetMaterial puts materials[index] on its renderer (the
/// first renderer under the object when none is set).
/// </summary>
public class MatSwap : MonoBehaviour
{
    public Material[] materials;
    public Renderer targetRenderer;

    public void SetMaterial(int index)
    {
        if (targetRenderer == null)
            targetRenderer = GetComponentInChildren<Renderer>();
        targetRenderer.material = materials[index];
    }
}
