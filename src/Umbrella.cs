/*
 * Drives the umbrella. A click in idle triggers the animator. Each time the animator enters flip
 * or 360, a random move sound plays. A looping ambient clip plays on a second source.
 */
using UnityEngine;

public class Umbrella : Experience
{
  void Start()
  {
    anim = transform.GetChild(0).GetComponent<Animator>();
    soundsHandler = GetComponent<SoundsHandler>();

    SetAudioSource();
  }

  void Update()
  {
    stateInfo = anim.GetCurrentAnimatorStateInfo(0);

    // Each flag is cleared on entering its own state and set again when another state is entered,
    // so a sound plays once per entry rather than every frame.
    if (stateInfo.fullPathHash == umbIdle && umbInIdle) {
      umbInIdle = false;
      umbInFlip = true;
      umbIn360 = true;
    }
    else if (stateInfo.fullPathHash == umbFlip && umbInFlip) {
      umbInIdle = true;
      umbInFlip = false;
      umbIn360 = true;
      // The integer Random.Range excludes the upper bound, so this picks umbrella_move_1 to
      // umbrella_move_3.
      Play("umbrella_move_" + Random.Range(1, 4));
    }
    else if (stateInfo.fullPathHash == umb360 && umbIn360) {
      umbInIdle = true;
      umbInFlip = true;
      umbIn360 = false;
      Play("umbrella_move_" + Random.Range(1, 4));
    }
  }

  void OnMouseDown()
  {
    if (stateInfo.fullPathHash == umbIdle)
    {
      anim.SetInteger("id", Random.Range(1, 2));
      anim.SetTrigger("go");
    }
  }

  private int umbIdle = Animator.StringToHash("Umbrella State.umbrella_idle");
  private int umbFlip = Animator.StringToHash("Umbrella State.umbrella_flip");
  private int umb360 = Animator.StringToHash("Umbrella State.umbrella_360");

  private bool umbInIdle = true;
  private bool umbInFlip = true;
  private bool umbIn360 = true;

  void SetAudioSource()
  {
    AddAudioSources(gameObject, 2);
    sounds = GetComponents<AudioSource>();
    SetAudioMixers(sounds, "Experience", "Character");
    sounds[1].clip = soundsHandler.GetSound("umbrella_environment");
    sounds[1].loop = true;
    sounds[1].Play();
  }
}
