/*
 * Adds one audio source for the nail. Start then links the Nail_Clavo_Move on the first child back
 * to this component, so clicks on that child can play sounds through it.
 */
using UnityEngine;

public class Nail_Clavo : Experience
{
    private Nail_Clavo_Move nailMove;

    // Use this for initialization
    void Start () {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
        // The first child must carry Nail_Clavo_Move, or the next line throws.
        nailMove = transform.GetChild(0).GetComponent<Nail_Clavo_Move>();
        nailMove.nailMain = this;
    }

    private void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
