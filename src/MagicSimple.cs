/*
 * On each click, plays one of four magic sounds and runs a particle system for three seconds.
 */
using System.Collections;
using UnityEngine;

public class MagicSimple : Experience {

    private ParticleSystem ps;

    // Use this for initialization
    void Start () {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();

        // The particle system comes from the second child, so the prefab needs at least two
        // children.
        ps = transform.GetChild(1).gameObject.GetComponent<ParticleSystem>();
    }
    
    void OnMouseDown()
    {
        // Random.Range with ints excludes the upper bound, giving magic_effect_1 to
        // magic_effect_4.
        Play("magic_effect_" + Random.Range(1, 5));
        StartCoroutine(RunParticle());
    }

    private IEnumerator RunParticle()
    {
        Debug.Log("<RUN>");
        ps.Play();
        // Each click starts its own coroutine, and the earliest one still waiting stops the shared
        // particle system when its three seconds end.
        yield return new WaitForSeconds(3f);
        ps.Stop();
    }

    private void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
