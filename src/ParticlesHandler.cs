/*
 * Starts or stops every particle system in the array together, optionally scaling each one first.
 */
using UnityEngine;

public class ParticlesHandler : MonoBehaviour
{
    public ParticleSystem[] particles;


    public void Play(float sizeRatio = 1)
    {
        foreach (ParticleSystem p in particles)
        {
            // The scale multiplies cumulatively, so two Play(2) calls leave the particles at
            // quadruple size.
            p.transform.localScale *= sizeRatio;
            p.Play();
        }
    }
    public void Stop()
    {
        foreach (ParticleSystem p in particles)
        {
            p.Stop();
        }
    }

}
