// Stand-in for UnityEngine.ParticleSystem and ParticleSystemRenderer: play state and emitted-particle bookkeeping, no simulation or drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        List<Particle> particles = new List<Particle>();

        // A copy made by Instantiate starts with its own copy of its original's particles.
        List<Particle> Particles()
        {
            if (ClaimState()) particles = new List<Particle>(particles);
            return particles;
        }
        bool playing, paused;

        public struct Particle
        {
            public Vector3 position { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
            public float startLifetime { get; set; }
            public float remainingLifetime { get; set; }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public int maxParticles { get => system.maxParticles; set => system.maxParticles = value; }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { this.constant = constant; }
            public float constant { get; set; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => system.rateOverTime; set => system.rateOverTime = value; }
        }

        internal int maxParticles = 1000;
        internal bool emissionEnabled = true;
        internal MinMaxCurve rateOverTime = 10f;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public float startLifetime { get; set; } = 5f;

        public bool isPlaying => playing && !paused;
        public bool isStopped => !playing && !paused;

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            playing = true; paused = false;
            if (withChildren) foreach (var child in Children()) child.Play(false);
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            playing = false; paused = false;
            if (withChildren) foreach (var child in Children()) child.Stop(false);
        }

        // Emitted particles are only counted; none ever moves or dies, since nothing is simulated.
        public void Emit(int count)
        {
            // Every particle starts exactly at the transform's position with the system's fixed
            // start values, unlike Unity, which places emitted particles by the shape module.
            for (int i = 0; i < count && Particles().Count < maxParticles; i++)
                particles.Add(new Particle
                {
                    position = transform.position,
                    startSize = startSize,
                    startColor = startColor,
                    startLifetime = startLifetime,
                    remainingLifetime = startLifetime
                });
        }

        public int GetParticles(Particle[] particles)
        {
            int count = Math.Min(particles.Length, Particles().Count);
            this.particles.CopyTo(0, particles, 0, count);
            return count;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            Particles().Clear();
            for (int i = 0; i < size && i < particles.Length; i++) this.particles.Add(particles[i]);
        }

        IEnumerable<ParticleSystem> Children()
        {
            foreach (var system in GetComponentsInChildren<ParticleSystem>(true))
                if (system != this) yield return system;
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
