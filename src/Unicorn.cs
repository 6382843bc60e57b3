/*
 * Plays unicorn sounds as the animator changes state. A click in idle fires the go trigger.
 * Entering fly plays one of two fly clips, and entering idle plays one of two idle clips after a
 * delay of 0 or 1 s.
 */
using UnityEngine;

public class Unicorn : Experience
{
  private int unicornIdle = Animator.StringToHash("Unicorn State.unicorn_idle");
  private int unicornFly = Animator.StringToHash("Unicorn State.unicorn_fly");

  private bool unicornInIdle = true;
  private bool unicornInFly = true;

  private void Start()
  {
    anim = GameObject.Find("unicorn(Clone)").GetComponent<Animator>();
    // Going three parents up from Spine_joint2 (through COG and JOINTS) reaches the character root
    // that Unicorn_Experience clones.
    soundsHandler = transform.parent.transform.parent.transform.parent.GetComponent<SoundsHandler>();

    SetAudioUnicorn();
  }

  private void Update()
  {
    stateInfo = anim.GetCurrentAnimatorStateInfo(0);
    
    if (stateInfo.fullPathHash == unicornFly && unicornInFly)
    {
      unicornInFly = false;
      unicornInIdle = true;

      sounds[Random.Range(2,4)].Play();
    }
    else if (stateInfo.fullPathHash == unicornIdle && unicornInIdle)
    {
      unicornInIdle = false;
      unicornInFly = true;

      sounds[Random.Range(0, 2)].PlayDelayed(Random.Range(0, 2));
    }
  }

  private void OnMouseDown()
  {
    if (stateInfo.fullPathHash == unicornIdle)
    {
      anim.SetTrigger("go");
      unicornInFly = true;
    }
  }

  void SetAudioUnicorn()
  {
    // Slots 0 and 1 hold the idle clips and slots 2 and 3 the fly clips, matching the index ranges
    // used in Update.
    AddAudioSources(gameObject, 4);
    sounds = GetComponents<AudioSource>();
    for (int i = 0; i < 2; i++) {
      sounds[i].clip = soundsHandler.GetSound("unicorn_idle_" + (i + 1));
    }
    for (int i = 0; i < 2; i++) {
      sounds[i + 2].clip = soundsHandler.GetSound("unicorn_fly_" + (i + 1));
    }
    SetAudioMixers(sounds, "Experience", "Character");
  }
}
