using UnityEngine;

/// <summary>
/// Emits a burst of star (or "bad") particles where it stands, as feedback for a drop. Callers
/// move it to the drop point before Emit.
/// </summary>
public class UIStarParticlesGenerator : MonoBehaviour
{
    public ParticleSystem particles;
    public int amount = 20;

    public void Emit()
    {
        if (particles == null)
        {
            particles = GetComponentInChildren<ParticleSystem>();
        }
        particles.Emit(amount);
    }
}
