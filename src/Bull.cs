/*
 * Makes the bull react to clicks only while its Animator is in the idle state. Update caches the
 * current state each frame. OnMouseDown compares that cached state with the idle hash before
 * playing the angry sound.
 */
using UnityEngine;

public class Bull : Experience
{
    /// <summary>
    /// This is a full-path hash, so it matches only the bull_idle state under "Bull State".
    /// </summary>
    private int bullIdle = Animator.StringToHash("Bull State.bull_idle");
    private bool bullInIdle = true;

    private void Start()
    {
        // The Animator is on the first child, not on this object.
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
    private void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == bullIdle && bullInIdle)
        {
            bullInIdle = false;
        }
    }
    private void OnMouseDown()
    {
        if (stateInfo.fullPathHash == bullIdle)
        {
            bullInIdle = false;
            Play("bull_angry");
        }
    }
    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
