/*
 * Click handler for a control two levels under an FSC_Vocalized_Reading: with typeButton 1 it
 * toggles the companion speech between pause and play and swaps its icon material, and any other
 * value resets the audio.
 */
using System.Collections.Generic;
using UnityEngine;

public class FSC_Vocalized_Reading_Button : MonoBehaviour
{
    [HideInInspector]
    public FSC_Vocalized_Reading vocaReading;
    public int typeButton = 0;
    public Renderer matIcon;
    public List<Material> matIcons;

    // Start is called before the first frame update
    void Start()
    {
        // The parent's parent must hold FSC_Vocalized_Reading, or clicks will fail on a null
        // vocaReading.
        vocaReading = this.gameObject.transform.parent.gameObject.transform.parent.GetComponent<FSC_Vocalized_Reading>();       
    }

    private void OnMouseDown()
    {
        if(typeButton == 1)
        {
            // Playback state is read from the audio source itself, so the icon follows what is
            // actually playing.
            if ( vocaReading.cic.speakCompanion.audioToSpeak.isPlaying)
            {
                vocaReading.PauseAudio();
                SetButtonPlay();
            }
            else
            {
                vocaReading.PlayAudio();
                SetButtonPause();
            }
        }
        else
            vocaReading.ResetAudio();
    }
    /// <summary>
    /// matIcons needs at least two entries: index 0 is shown while playing, index 1 while paused.
    /// </summary>
    void SetButtonPause()
    {
        matIcon.material = matIcons[0];
    }
    void SetButtonPlay()
    {
        matIcon.material = matIcons[1];
    }
}
