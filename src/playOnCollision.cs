using UnityEngine;
/// <summary>
/// Plays a file sound when ball collides with an object box or plane
/// </summary>
public class playOnCollision : MonoBehaviour {

	private AudioSource source;
	public AudioClip soundClip;

	void Start () {
		source = GetComponent<AudioSource> ();
		source.clip = soundClip;
	}
	/// <summary>
	/// PlayOneShot lets overlapping entries each sound instead of restarting the clip.
	/// </summary>
	void OnTriggerEnter () {
		source.PlayOneShot (soundClip);

	}
}
