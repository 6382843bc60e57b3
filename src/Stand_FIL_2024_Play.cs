using UnityEngine;

public class Stand_FIL_2024_Play : MonoBehaviour
{
    private AudioSource aSource;

    /// <summary>
    /// The clip is stored only when this call adds the AudioSource; if one already exists, aSource
    /// stays unset and the clip is ignored.
    /// </summary>
    public void SetInfo(AudioClip c) {
        if (gameObject.GetComponent<AudioSource> () == null) {
            aSource = gameObject.AddComponent<AudioSource> ();
            aSource.playOnAwake = false;
            aSource.clip = c;
        }
    }

    private void OnMouseDown() {
        aSource.Play ();
    }
}
