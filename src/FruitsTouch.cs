/*
 * Plays a named clip on tap, loading it once from the parent's SoundsHandler and reusing it
 * afterwards.
 */
using UnityEngine;

public class FruitsTouch : MonoBehaviour
{
    public AudioSource audioSource;
    public string nameClip;
    private AudioClip clip;
   
    public void OnMouseDown()
    {
        // If the parent has no SoundsHandler, an error is logged and the lookup is retried on the
        // next tap; transform.parent must exist.
        if (clip == null)
        {
            SoundsHandler soundHandler = gameObject.transform.parent.GetComponent<SoundsHandler>();
            if(soundHandler != null)
            {
                this.clip = soundHandler.GetSound(nameClip);
            }else
            {
                Debug.LogError("<experience> - SoundHandler NULL");
            }
        }

        if(clip != null)
        {
            audioSource.clip = this.clip;
            audioSource.Play();
        }
        
        
    }
}
