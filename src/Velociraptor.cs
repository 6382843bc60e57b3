/*
 * Plays velociraptor sounds keyed to animator states. Each entry into run, walk, bite or idle
 * plays its clip once. A click in idle picks a random animation id that differs from the previous
 * one.
 */
using UnityEngine;

public class Velociraptor : Experience
{
  private int veloIdle = Animator.StringToHash("Velociraptor State.velociraptor_idle");
  private int veloRun = Animator.StringToHash("Velociraptor State.velociraptor_run");
  private int veloWalk = Animator.StringToHash("Velociraptor State.velociraptor_walk");
  private int veloBite1 = Animator.StringToHash("Velociraptor State.velociraptor_bite_1");
  private int veloBite2 = Animator.StringToHash("Velociraptor State.velociraptor_bite_2");

  private bool veloInIdle = true;
  private bool veloInRun = true;
  private bool veloInWalk = true;
  private bool veloInBite1 = true;
  private bool veloInBite2 = true;

  private void Start()
  {
    anim = transform.GetChild(0).GetComponent<Animator>();
    soundsHandler = GetComponent<SoundsHandler>();

    AddAudioSource();
  }

  private void Update()
  {
    if (anim != null)
    {
      stateInfo = anim.GetCurrentAnimatorStateInfo(0);

      // Entering a state clears its own flag and sets all the others, so a clip plays once per
      // entry and again only after some other state was entered.
      if (stateInfo.fullPathHash == veloRun && veloInRun)
      {
        veloInRun = false;
        veloInBite1 = true;
        veloInBite2 = true;
        veloInWalk = true;
        veloInIdle = true;

        Play("run_1");
      }
      else if (stateInfo.fullPathHash == veloWalk && veloInWalk)
      {
        veloInWalk = false;
        veloInBite1 = true;
        veloInBite2 = true;
        veloInIdle = true;
        veloInRun = true;

        Play("walk_1");
      }
      else if (stateInfo.fullPathHash == veloBite1 && veloInBite1)
      {
        veloInBite1 = false;
        veloInBite2 = true;
        veloInRun = true;
        veloInWalk = true;
        veloInIdle = true;

        Play("bite_1");
      }
      else if (stateInfo.fullPathHash == veloBite2 && veloInBite2)
      {
        veloInBite2 = false;
        veloInBite1 = true;
        veloInRun = true;
        veloInWalk = true;
        veloInIdle = true;

        Play("bite_2");
      }
      else if (stateInfo.fullPathHash == veloIdle && veloInIdle)
      {
        veloInIdle = false;
        veloInRun = true;
        veloInWalk = true;
        veloInBite1 = true;
        veloInBite2 = true;
        // Random.Range(1, 5) picks idle_1 to idle_4, and the second argument is 1 or 2.
        Play("idle_" + Random.Range(1, 5), Random.Range(1, 3));
      }
    }
  }

  int lastN = -1;
  int nr;
  void OnMouseDown()
  {
    if (stateInfo.fullPathHash == veloIdle)
    {
      // Clearing this stops the idle sound from firing while the animator is still leaving idle
      // after the click.
      veloInIdle = false;
      // Redraws from 0 to 2 until the value differs from lastN. The initial -1 lets the first draw
      // through; after a 1, for example, the next id is 0 or 2.
      do
      {
        nr = Random.Range(0, 3);
      }
      while (lastN == nr);

      anim.SetInteger("id", nr);
      anim.SetTrigger("go");

      lastN = nr;
    }
  }

  void AddAudioSource()
  {
    AddAudioSources(gameObject, 1);
    sounds = GetComponents<AudioSource>();
    SetAudioMixer(sounds[0], "Experience", "Character");
    sounds[0].volume = 0.6f;
  }
}
