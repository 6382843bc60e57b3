/*
 * Drives the jetpack on the character's armature. Start caches the Animator on this object and the
 * parent's SoundsHandler, then SetAudio adds two audio sources. The first source plays one-shot
 * effects and the second carries the background clip.
 */
using UnityEngine;

public class Beto_Rocket_Jetpack : Experience
{
    
        private void Start()
    
    {
        anim = GetComponent<Animator>();
        // The SoundsHandler is read from the parent, so this object must sit directly under an
        // object that has one.
        soundsHandler = transform.parent.GetComponent<SoundsHandler>();
        SetAudio();
    }
    
        public void SetFly1()
    
    {
        anim.SetInteger("id", 0);
        anim.SetTrigger("go");
    }
    
        public void SetFly2()
    
    {
        anim.SetInteger("id", 0);
        anim.SetTrigger("go");
    }
    
        public void SetFly3()
    
    {
        anim.SetInteger("id", 0);
        anim.SetTrigger("go");
    }
    
        public void PlayEffect()
    
    {
        // Random.Range with ints excludes the upper bound, so one of jetpack_effect_1 to
        // jetpack_effect_5 is picked.
        sounds[0].clip = soundsHandler.GetSound("jetpack_effect_" + Random.Range(1, 6));
        sounds[0].Play();
    }
    
        public void SetAudio()
    
    {
        AddAudioSources(gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
        SetAudioEnvironmenByClip(sounds[1], soundsHandler.GetSound("jetpack_background"));
    }
}
