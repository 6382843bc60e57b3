using UnityEngine;

/// <summary>
/// Animation Event class to play controlled AudioSource Clips.
/// </summary>
public class AudioSourceAnimationHelper : MonoBehaviour
{
	public AudioSource[] audioSources;

	public void Play( int index )
	{
		// index must be within audioSources.
		audioSources[index].Play();
	}

}
