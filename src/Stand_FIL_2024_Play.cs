using UnityEngine;

public class Stand_FIL_2024_Play : MonoBehaviour
{
    private AudioSource aSource;

    /// <summary>
    /// Uses the existing AudioSource, or adds one if none exists, and stores the clip on it.
    /// </summary>
    public void SetInfo(AudioClip c) {
        aSource = gameObject.GetComponent<AudioSource> ();
        if (aSource == null) {
            aSource = gameObject.AddComponent<AudioSource> ();
            aSource.playOnAwake = false;
        }
        aSource.clip = c;
    }

    private void OnMouseDown() {
        aSource.Play ();
    }
}
