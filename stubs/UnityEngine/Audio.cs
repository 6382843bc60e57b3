// Stand-in for UnityEngine audio (AudioSource, AudioClip, AudioSettings, Microphone, FFTWindow) and UnityEngine.Audio mixers: state holders with no sound output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

    public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }

    public class AudioClip : Object
    {
        // A blank clip is silence, as short as an imported clip can be: one sample.
        float[] data = new float[1];
        public int samples { get; private set; } = 1;
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public AudioDataLoadState loadState => AudioDataLoadState.Loaded;

        public bool GetData(float[] buffer, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < buffer.Length; i++)
                buffer[i] = start + i < data.Length ? data[start + i] : 0f;
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        // Playback is bookkeeping on the real-time clock: a source plays until its clip's length has passed (or forever when looping).
        double startedAt = -1;
        float startOffset;
        double? scheduledEnd;
        bool paused;
        float pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        static double Now => Time.realtimeSinceStartup;

        float Elapsed => startedAt < 0 ? 0f : startOffset + (float)((Now - startedAt) * Math.Abs(pitch == 0 ? 1f : pitch));

        public bool isPlaying
        {
            get
            {
                if (startedAt < 0 || paused || Now < startedAt) return false;
                if (scheduledEnd.HasValue && AudioSettings.dspTime >= scheduledEnd.Value) return false;
                if (loop) return clip != null;
                return clip != null && Elapsed < clip.length;
            }
        }

        public float time
        {
            get
            {
                if (paused) return pausedAt;
                if (startedAt < 0 || clip == null || clip.length <= 0) return startOffset;
                float elapsed = Elapsed;
                return loop ? elapsed % clip.length : Mathf.Min(elapsed, clip.length);
            }
            set
            {
                startOffset = value;
                pausedAt = value;
                if (startedAt >= 0 && !paused) startedAt = Now;
            }
        }

        public void Play()
        {
            if (paused) { paused = false; startOffset = pausedAt; }
            else if (startedAt >= 0) startOffset = 0;
            startedAt = Now;
            scheduledEnd = null;
        }

        public void Play(ulong delay) => PlayDelayed(delay / 44100f);

        public void PlayDelayed(float delay)
        {
            Play();
            startedAt = Now + delay;
        }

        /// <summary>
        /// Both overloads have empty bodies in this stub, so no clip plays; Unity plays the given
        /// clip once on this source, scaled by volumeScale, without replacing its clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void SetScheduledEndTime(double time) { scheduledEnd = time; }

        public void Pause()
        {
            if (!isPlaying) return;
            pausedAt = time;
            paused = true;
        }

        public void Stop()
        {
            startedAt = -1;
            startOffset = 0;
            paused = false;
            scheduledEnd = null;
        }

        // No sound is produced, so the spectrum is silent.
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            Array.Clear(samples, 0, samples.Length);
        }
    }

    public static class AudioSettings
    {
        /// <summary>
        /// This stub returns the real-time clock since startup, while Unity counts dspTime in
        /// seconds of audio the sound system has processed.
        /// </summary>
        public static double dspTime => Time.realtimeSinceStartup;
    }

    public static class Microphone
    {
        // The stand-in has no microphone: Start records nothing and gives no clip, as Unity does without a device.
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            Debug.LogWarning("Microphone.Start: no microphone device");
            return null;
        }

        public static void End(string deviceName) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }

    public class AudioMixer : Object
    {
        // A mixer asset's groups and exposed parameters; a placeholder mixer makes a group when first asked for it by name.
        readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            var found = groups.FindAll(g => g.name.IndexOf(subPath ?? "", StringComparison.OrdinalIgnoreCase) >= 0);
            if (found.Count == 0 && !string.IsNullOrEmpty(subPath))
            {
                var group = new AudioMixerGroup { name = subPath, audioMixer = this };
                groups.Add(group);
                found.Add(group);
            }
            return found.ToArray();
        }
    }
}
