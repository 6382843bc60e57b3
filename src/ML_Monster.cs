/*
 * Drives the monster's animator triggers, sounds and particles. eatTime marks when the current
 * reaction ends. During Game status, Update turns it into the public eating flag that ML_Cookie
 * checks before judging drops. Init must supply the sound VFS before any Animate method plays
 * audio. The bubble button is shown only while the status is Game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ML_Monster : MonoBehaviour
{
    // Animator reference component
	Animator m_animator;
    // General audio sources
	AudioSource m_audioSource;
	// General sounds vfs
	VFS soundsVfs;
	// Sounds manager
	AudioPlayer m_audioPlayer;

    // Particles component
	public ParticleSystem particlesEating;
	public ParticleSystem particlesHappy;

	public GameObject bubbleButton;

	public bool eating;
	float eatTime;

	void Awake() 
	{
		m_animator = GetComponent<Animator>();
		m_audioSource = GetComponent<AudioSource>();
		// This AudioPlayer plays multi-clip sequences, and the length PlaySequence returns is used
		// to set eatTime.
		m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        
		particlesEating.gameObject.SetActive(false);
		particlesHappy.gameObject.SetActive(false);

        bubbleButton.SetActive(false);
	}

	void Update() 
	{
		if(Challenge_LIN_VIS_1_Monster_Letters_2.instance.gameStatus == Challenge_LIN_VIS_1_Monster_Letters_2.GameStatus.Game)
		{
			if(!bubbleButton.activeInHierarchy)
			{
				bubbleButton.SetActive(true);
			}

			// The eating flag is recomputed only in Game status, so outside it the flag keeps its
			// last value.
			eating = eatTime > Time.time;

			return;
		}

		if(bubbleButton.activeInHierarchy)
		{
			bubbleButton.SetActive(false);
		}
	}

    // Initialize the monster with the sound vfs, used for sounds production
	public void Init(VFS vfs)
	{
		soundsVfs = vfs;
	}

	void PlaySound(string s)
	{
        m_audioSource.clip = soundsVfs.Get<AudioClip>(s);
        m_audioSource.Play();
	}

	public void AnimateAngry()
	{
        m_animator.SetTrigger("angry");

        // Two clips play with a 0.1 second gap. The returned length moves eatTime forward, so
        // drops are blocked until the sequence ends.
        float n = m_audioPlayer.PlaySequence(m_audioSource, new AudioClip[]{
            soundsVfs.Get<AudioClip>("monster_angry_01"),
            soundsVfs.Get<AudioClip>("monster_argh_i_dont_like_this")
            }, 0.1f, null);

        eatTime = Time.time + n;
	}

	public void AnimateBurp()
	{
		m_animator.SetTrigger("tongue");
		PlaySound("monster_burp_01");
	}

	public void AnimateEating()
	{
		m_animator.SetTrigger("like");
		PlaySound("monster_eating_01");
	}

	public void AnimateHappy()
	{
		m_animator.SetTrigger("happy");
        
		// The happy clip is followed by one of these three, chosen at random.
		string[] randomSound = new string[] 
			{
				"monster_oh_i_like_this",
				"monster_wonderful",
				"monster_yum_so_tasty"
			};
        
        float d = m_audioPlayer.PlaySequence(m_audioSource, new AudioClip[]{
            soundsVfs.Get<AudioClip>("monster_happy_01"),
            soundsVfs.Get<AudioClip>(randomSound[UnityEngine.Random.Range(0, randomSound.Length)])}, 0.1f, null);

        eatTime = Time.time + d;
	}

	public void AnimateHungry()
	{
		m_animator.SetTrigger("dislike");
		PlaySound("monster_hungry_01");
	}

	public void AnimateIdle()
	{
		m_animator.SetTrigger("idle");
		PlaySound("monster_idle_01");
	}

	public void AnimateSequenceHappy()
	{
		StartCoroutine(AnimateSequenceHappyCR());
	}

	IEnumerator AnimateSequenceHappyCR()
	{
		particlesEating.gameObject.SetActive(true);
		particlesHappy.gameObject.SetActive(true);

		// The sequence runs as follows. At 0 seconds the monster plays its eating animation and
		// sound, with eating blocked for 2 seconds. The eating particles run from 0.2 to 2.2
		// seconds, then the happy reaction resets eatTime to the end of its sounds. The happy
		// particles stop at 4.2 seconds.
		eatTime = Time.time + 2;

		AnimateEating();

		yield return new WaitForSeconds(0.2f);

		particlesEating.Play();

		yield return new WaitForSeconds(2);

		particlesEating.Stop();

		AnimateHappy();

		particlesHappy.Play();

		yield return new WaitForSeconds(2);

		particlesHappy.Stop();
	}
}
