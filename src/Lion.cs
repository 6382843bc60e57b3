/*
 * Plays a run, walk or roar sound as the matching lion animation starts, each on its own source.
 * Clicks start a random one of the three; on start, when PleIQDataTrackable.IsVAL1() holds, id 2
 * is triggered at once. Flags clear on entry to their state and re-arm when another tracked state
 * begins.
 */
using UnityEngine;

public class Lion : Experience
{

    int lionRun = Animator.StringToHash("Lion State.run");
    int lionWalk = Animator.StringToHash("Lion State.walk");
    int lionRoar = Animator.StringToHash("Lion State.roar");

	bool lionInRun = true;
	bool lionInWalk = true;
	bool lionInRoar = true;

	void Start()
    {

        anim = GetComponent<Animator>();

        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioLion();

        if (PleIQDataTrackable.IsVAL1())
        {
            anim.SetInteger("id", 2);
            anim.SetTrigger("go");
        }
    }

	void Update()
	{

        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == lionRun && lionInRun)
		{

			lionInRun = false;
			lionInWalk = true;
			lionInRoar = true;

			sounds[1].clip = soundsHandler.GetSound("lion_run");
			sounds[1].Play();

		}
        else if (stateInfo.fullPathHash == lionWalk && lionInWalk)
		{

			lionInRun = true;
			lionInWalk = false;
			lionInRoar = true;

			sounds[2].clip = soundsHandler.GetSound("lion_walk");
			sounds[2].Play();

		}
        else if (stateInfo.fullPathHash == lionRoar && lionInRoar)
		{

			lionInRun = true;
			lionInWalk = true;
			lionInRoar = false;

			// Roar uses source 0 while run and walk use 1 and 2, so the three sounds can overlap
			// without cutting each other off.
			sounds[0].clip = soundsHandler.GetSound("lion_roar");
			sounds[0].Play();

		}

	}

	void OnMouseDown()
	{

        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");

    }

    void SetAudioLion()
    {

        AddAudioSources(gameObject, 3);

        //sounds[0] = lion_roar
        //sounds[1] = lion_run
        //sounds[2] = lion_walk
        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");

    }

}
