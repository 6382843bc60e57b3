/*
 * Plays the assigned intro sound once when the object starts.
 */
using UnityEngine;

public class Cover_LNN2_Intro : MonoBehaviour
{

    public AudioSource audioIntro;

    void Start(){
        // Play the intro sound
        if(audioIntro != null)
            audioIntro.Play();
    }

}
