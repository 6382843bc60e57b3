/*
 * Plays the two sand narration clips around the turtle's walk: the first clip, a one-second pause,
 * the walk, then the second clip.
 */
using System.Collections;
using UnityEngine;

public class Turtle_Sand : Experience
{
  [HideInInspector]
  public Turtle turtle;
  AudioClip audio;
  void Start()
  {
    soundsHandler = GetComponent<SoundsHandler>();

    SetAudio();

    Go();
  }

  public void Go() {
    StartCoroutine(Run());
  }

  IEnumerator Run() {
    audio = soundsHandler.GetSound("turtle_sand_1");
    PlayFromClip(audio, 0f);
  
    yield return new WaitForSeconds(1f);

    turtle.SetWalk();

    // Counted from the walk, so with a 3 s first clip the second clip starts about 8 s after the
    // first one began.
    yield return new WaitForSeconds(audio.length + 4f);
    
    audio = soundsHandler.GetSound("turtle_sand_2");
    PlayFromClip(audio, 0f);
  }

  void SetAudio() {
    AddAudioSources(gameObject, 1);
    sounds = GetComponents<AudioSource>();
    SetAudioMixers(sounds, "Experience", "Character");
  }
}
