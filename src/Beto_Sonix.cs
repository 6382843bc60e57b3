/*
 * Runs the Sonix scene's Beto voice track and its click reactions. Start plays three clips in
 * sequence from a coroutine. Each click plays a random line and a random Beto animation, and each
 * pick differs from the one before it. The beto field must be set before the first click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Beto_Sonix : Experience
{
    /// <summary>
    /// Stores the last sound and animation numbers. The value -1 means nothing has been picked yet,
    /// so the first draw is always accepted.
    /// </summary>
    private int lastNS = -1;
    private int lastNA = -1;
    
        [HideInInspector]
    
    public Beto_Hub beto;

    AudioClip ai;
    int nr;

    private void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudio();
        StartCoroutine(this.Run());
    }
    IEnumerator Run()
    {
        yield return new WaitForSeconds(0.5f);

        ai = soundsHandler.GetSound("beto_sonix_1");
        PlayFromClip(ai);
        // Each gap is the clip length plus a pause. With a 2 s first clip, the second clip starts
        // 0.5 + 2 + 1.5 = 4 s after Start.
        yield return new WaitForSeconds(ai.length + 1.5f);
        ai = soundsHandler.GetSound("beto_sonix_2");
        PlayFromClip(ai);
        yield return new WaitForSeconds(ai.length + 3f);

        ai = soundsHandler.GetSound("beto_sonix_3");
        PlayFromClip(ai);
    }
    
        public void OnMouseDown()
    
    {
        do
        {
            // Range(1, 5) yields 1 to 4. The loop draws again until the number differs from the
            // last sound.
            nr = Random.Range(1, 5);
        }
        while (lastNS == nr);
        PlayFromClip(soundsHandler.GetSound("beto_above_sonix_" + nr));
        lastNS = nr;


        do
        {
            // Yields animation ids 0 to 2, again never repeating the previous one.
            nr = Random.Range(0, 3);
        }
        while (lastNA == nr);
        beto.anim.SetInteger("id", nr);
        beto.anim.SetTrigger("go");
        lastNA = nr;
    }
    
        private void SetAudio()
    
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
