using UnityEngine;

/// <summary>
/// Celebration burst on a UI canvas: Play starts every particle system under this object.
/// </summary>
public class UIParticleSystemFX : MonoBehaviour
{
    public void Play()
    {
        foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
        {
            p.Play();
        }
    }
}
