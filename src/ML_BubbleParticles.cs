using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ProgressBarStar
{
    public UnityEngine.UI.Image starContainer;
    public UnityEngine.UI.Image starImg;
}

[System.Serializable]
public class StarsAcquired
{
    public string id;
    public bool[] stars;
    public StarsAcquired(string id, bool[] stars)
    {
        this.id = id;
        this.stars = stars;
    }
}

public class ColorBubblesParticles : MonoBehaviour
{
    //This component takes charge of recalculating colors on each particle's start.

    public ParticleSystem particleSys;

    private float startSizeBase;
    public float startSizeMin = 0.5f;
    public float startSizeMax = 1.5f;

    public Color[] particleColors;

    //To avoid garbage allocation each frame,
    //the same particle array is used, avoiding re-allocation.
    private ParticleSystem.Particle[] newParticles;

    //A full Array.Length iteration isn't necessary since there might no be ALL the particles alive.
    private int numParticlesAlive;

    //Particle sizes that were already assigned.
    List<float> particleSizesUsed = new List<float>();

    void Start()
    {
        if (particleSys == null)
        {
            particleSys = GetComponent<ParticleSystem>();
        }

        // Sized to the system's particle cap so GetParticles can fill it in one call without
        // growing it later.
        newParticles = new ParticleSystem.Particle[particleSys.main.maxParticles];
        // Midpoint of the size range; with the defaults 0.5 and 1.5 it is 1.0, so final sizes span
        // 0.5 to 1.5.
        startSizeBase = (startSizeMax + startSizeMin) / 2;
    }

    void Update()
    {
        //GetParticles returns the number of alive particles
        numParticlesAlive = particleSys.GetParticles(newParticles);
        for (int i = 0; i < numParticlesAlive; i++)
        {
            // A particle counts as already styled when its start size is in the used list, which
            // keeps it from being re-rolled every frame. The list only grows while the component
            // runs.
            if (!particleSizesUsed.Contains(newParticles[i].startSize))
            {
                newParticles[i] = SetParticleSize(newParticles[i]);
                particleSizesUsed.Add(newParticles[i].startSize);
            }
        }
        // Only the live prefix of the array is written back, so stale entries past the count are
        // ignored.
        particleSys.SetParticles(newParticles, numParticlesAlive);
    }

    private ParticleSystem.Particle SetParticleSize(ParticleSystem.Particle particle)
    {
        // Base times a random factor; with the defaults that is 1.0 times 0.5 to 1.5.
        particle.startSize = startSizeBase * Random.Range(startSizeMin, startSizeMax);
        // particleColors must not be empty, or the index range is empty and the lookup throws.
        particle.startColor = particleColors[Random.Range(0, particleColors.Length)];
        return particle;
    }

    public void EnableEmission()
    {
        ParticleSystem.EmissionModule em = particleSys.emission;
        em.enabled = true;
        // The component is re-enabled along with emission so Update recolors the new particles.
        this.enabled = true;
    }

    public void DisableEmission()
    {
        ParticleSystem.EmissionModule em = particleSys.emission;
        em.enabled = false;
        this.enabled = false;
    }
    public void Emit(int quantity)
    {
        particleSys.Emit(quantity);
        // Re-enables Update so burst particles get a size and color too.
        this.enabled = true;
    }
}
