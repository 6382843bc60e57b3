/*
 * Gives a UI element press and release sounds and a click callback: pressing plays the pick clip
 * through the AudioSource on the same GameObject and can also play a name clip on a separate
 * source, releasing plays the drop clip, and a completed click invokes the callback assigned from
 * code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class ClickUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {

    public string buttonId;
    public Image image;
    [HideInInspector]
    public Action<ClickUI> actionOnClick;


    public AudioClip pickClip;
    public AudioClip dropClip;
    [HideInInspector]
    public AudioClip audioClip;
    /// <summary>
    /// Fetched once in Start; if the GameObject has none, the pick and drop sounds are skipped.
    /// </summary>
    private AudioSource audioSource;
    public AudioSource nameAudioSource;
    public bool playButtonNameOnClick;



    void Start() {
        audioSource = GetComponent<AudioSource>();
    }


    void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {

        if(pickClip != null && audioSource != null) {
            audioSource.clip = pickClip;
            audioSource.Play();
        }

        if (playButtonNameOnClick && audioClip != null) {
            nameAudioSource.clip = audioClip;
            nameAudioSource.Play();
        }
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {

        if (dropClip != null && audioSource != null) {
            audioSource.clip = dropClip;
            audioSource.Play();
        }
    }

    void IPointerClickHandler.OnPointerClick (PointerEventData eventData) {
        if (actionOnClick != null) {
            // Passing this lets one shared handler tell buttons apart, for example by buttonId.
            actionOnClick(this);
        }
    }
}
