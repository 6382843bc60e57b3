using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Class to play audio.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
	/// <summary>
	/// Pool of sources keyed by clip name, one per distinct clip.
	/// </summary>
	List<AudioSource> srcPool = new List<AudioSource>();

    private VFS vfs;

    public void SetVFS(VFS vfs) {
        this.vfs = vfs;
    }

	/// <summary>
	/// Play a sequence of audios with a predefined delay between each.
	/// </summary>
	/// <param name="source">Where the audio will be played from.</param>
	/// <param name="audios">Array of audios to play.</param>
	/// <param name="delay">Seconds between each audio.</param>
	public float PlaySequence(AudioSource source, AudioClip[] audios, float delay = 0.1f, UnityEngine.Events.UnityAction OnComplete = null)
	{
		// Returned length counts only clip lengths, not the delays between them, e.g. two 2 s
		// clips with delay 0.1 return 4, while playback takes 4.2 s.
		float sequenceTime = 0;
		foreach ( AudioClip audio in audios )
		{
			if ( audio != null ) sequenceTime += audio.length;
		}
		// All clips share one source and play one after another; null entries are skipped with no
		// delay.
		StartCoroutine( PlaySequenceCR( source, audios, delay, OnComplete ) );
		return sequenceTime;
	}

	/// <summary>
	/// The same sequence, with the clips given one by one, the default delay and no callback.
	/// </summary>
	public float PlaySequence(AudioSource source, params AudioClip[] audios)
	{
		return PlaySequence(source, audios, 0.1f, null);
	}

	/// <summary>
	/// The coroutine that actually deals with playing the audios in sequence.
	/// </summary>
	/// <returns>The sequence coroutine.</returns>
	/// <param name="source">Where the audio will be played from.</param>
	/// <param name="audios">Array of audios to play.</param>
	/// <param name="delay">Seconds between each audio.</param>
	private IEnumerator PlaySequenceCR(AudioSource source, AudioClip[] audios, float delay, UnityEngine.Events.UnityAction OnComplete)
	{
		foreach ( AudioClip audio in audios )
		{
			if ( audio != null )
			{
				source.clip = audio;
				source.Play();
				yield return new WaitForSeconds( audio.length + delay );
			}
		}
		if(OnComplete != null) OnComplete();
	}

	/// <summary>
	/// Plays the audio clip on the given audio source.
	/// </summary>
	/// <param name="audio">The Audio Clip to be played.</param>
	/// <param name="source">The AudioSource component that will be used to play the audio.</param>
	/// <param name="pitch">The tone of the audio where 1 is regular tone.</param>
	public float Play(AudioClip audio, AudioSource source, float pitch = 1)
	{
		// Returns the clip length so callers can wait on it; a null clip returns 0 and nothing
		// plays.
		if ( audio == null ) return 0;

		source.clip = audio;
		source.pitch = pitch;
		source.Play();

		return audio.length;
	}

	/// <summary>
    /// Plays audio automatically controlling the audio source.
    /// Use only if you are 100% sure there will be no overlaps in audios being played, use the overrided
    /// method Play( AudioClip audio, AudioSource source, float pitch ) instead.
    /// </summary>
    /// <param name="audio">The Audio Clip to be played.</param>
	public float Play(AudioClip audio)
	{
		if ( audio == null ) return 0;

		// The same clip always reuses its pooled source, so replaying it restarts that clip
		// instead of layering it.
		AudioSource source = GetAudioSource( audio );
		source.clip = audio;
		source.Play();
		return audio.length;
	}

	/// <summary>
	/// Gets the audio source to avoid having to have an audio source in the scene for every audio in the game,
	/// looking it up by the clip's name or creating a new audiosource when none is found.
	/// </summary>
	/// <returns>The audio source.</returns>
	/// <param name="audio">Audio clip to get by name.</param>
	private AudioSource GetAudioSource(AudioClip audio)
	{
		AudioSource source = null;
		foreach ( AudioSource audioSource in srcPool )
		{
			// Matched by name, so two different clips with the same name share one source.
			if ( audioSource.name == audio.name )
			{
				source = audioSource;
				break;
			}
		}
		if ( source == null )
		{
			// New sources are added to the scene root and kept for the component's lifetime.
			GameObject go = new GameObject();
			source = go.AddComponent<AudioSource>();
			source.name = audio.name;
			srcPool.Add( source );
		}
		return source;
	}

	/// <summary>
	/// Stops all playing sounds and coroutines playing sounds.
	/// </summary>
	public void StopAllSounds()
	{
		// Stops running sequences too, so their OnComplete callbacks are never called.
		StopAllCoroutines();
		foreach ( var source in srcPool )
		{
			source.Stop();
		}
	}

	/// <summary>
	/// Plays the audio clip named after the given game object.
	/// </summary>
	/// <param name="go">Game object whose name identifies the audio.</param>
    public void PlayByID(GameObject go) {
        PlayByID(go.name);
    }

    /// <summary>
    /// Used to extract an Audio from the assetbundle by name & does not make assumptions about string format.
    /// </summary>
    /// <param name="audioName">Audio name.</param>
    public void PlayByID(string audioName) {
        // Nothing plays until SetVFS has been called, or when the name is not found.
        if (vfs != null) {
            AudioClip audio = vfs.Get<AudioClip>(audioName, true);
            if ( audio != null ) {
                AudioSource source = GetAudioSource(audio);
                source.clip = audio;
                source.Play();
            }
        }
    }
}
