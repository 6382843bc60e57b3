using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clips of an experience prefab, set in the inspector, handed out by clip name, by position
/// or at random.
/// </summary>
public class SoundsHandler : MonoBehaviour
{
    public List<AudioClip> sounds = new List<AudioClip>();

    /// <summary>
    /// The clip with this name, or null (with a warning) when the prefab has none.
    /// </summary>
    public AudioClip GetSound(string clipName)
    {
        foreach (AudioClip clip in sounds)
        {
            if (clip != null && clip.name == clipName)
                return clip;
        }
        Debug.LogWarning("<sounds> - GetSound() - not found: " + clipName + " in " + name);
        return null;
    }

    /// <summary>
    /// The clip at this position; with no argument, the first clip, the prefab's own sound.
    /// </summary>
    public AudioClip GetSound(int index = 0)
    {
        return sounds[index];
    }

    public AudioClip GetRandomSound()
    {
        if (sounds.Count == 0)
            return null;
        return sounds[Random.Range(0, sounds.Count)];
    }
}
