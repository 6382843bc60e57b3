/*
 * Drives a monster's animations and voice: an idle loop, a random burp or hungry reaction every 7
 * to 19 seconds, and Eat and Angry reactions that other code starts as coroutines. Start builds
 * its own sound lookup for the current language and loads every clip, so no reaction should run
 * before Start. Each reaction sets update to false to pause the random timer, stops the idle
 * audio, fires an Animator trigger and plays one-shot clips while waiting their length. It then
 * restarts the idle loop and sets update back to true.
 */
using UnityEngine;
using System.Collections;

public class MonsterOfCookies : MonoBehaviour
{
    Animator animtr;
    private float triggerRandomAnimation;
    private AudioClip eatingClips;
    private AudioClip angryClips;
    private AudioClip hungryClips;
    private AudioClip burpClips;
    private AudioClip idleClip;

    private AudioClip[] happyPhraseClips;
    private AudioClip[] angryPhraseClips;

    private AudioSource audioSource;
    private VFS vfs;
    private VFS soundsVfs;

    private bool update = true;
    
    private void Awake()
    {
        animtr = GetComponent<Animator>();

        audioSource = GetComponent<AudioSource>();
        audioSource.spatialBlend = 0.0f;
        audioSource.volume = 0.7f;

        // Integer Random.Range excludes the maximum, so the first random reaction comes after 7 to
        // 19 whole seconds.
        triggerRandomAnimation = Random.Range(7, 20);
    }

    void Start()
    {
        vfs = new VFS();
        soundsVfs = new VFS();

        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/");
            soundsVfs.AddLocation("/Sounds/");
        }
        else
        {
            soundsVfs.AddLocation(
                "AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/" + DataController.lang.ToString().ToUpper() + "/Sounds/"
            );
            soundsVfs.AddLocation(
                "AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/Sounds/"
            );
        }

        eatingClips = soundsVfs.Get<AudioClip>("monster_eating_01");
        angryClips = soundsVfs.Get<AudioClip>("monster_angry_01");
        hungryClips = soundsVfs.Get<AudioClip>("monster_hungry_01");
        burpClips = soundsVfs.Get<AudioClip>("monster_burp_01");
        idleClip = soundsVfs.Get<AudioClip>("monster_idle_01");

        happyPhraseClips = new AudioClip[]
        {
            soundsVfs.Get<AudioClip>("monster_oh_i_like_this"),
            soundsVfs.Get<AudioClip>("monster_wonderful"),
            soundsVfs.Get<AudioClip>("monster_yum_so_tasty")
        };

        angryPhraseClips = new AudioClip[]
        {
            soundsVfs.Get<AudioClip>("monster_argh_i_dont_like_this")
        };

        PlayIdleSound();
    }

    void Update()
    {
        if (update)
        {
            triggerRandomAnimation -= Time.deltaTime;
            if (triggerRandomAnimation < 0.0f)
            {
                triggerRandomAnimation = Random.Range(7, 20);

                // No random reaction starts while the eating state plays, though the timer is
                // still rearmed.
                if (!animtr.GetCurrentAnimatorStateInfo(0).IsName("monster_of_letters_eating"))
                {
                    // Yields 0 or 1, choosing burp or hungry evenly.
                    switch (Random.Range(0, 2))
                    {
                        case 0:
                            StartCoroutine(Burp());
                            break;

                        case 1:
                            StartCoroutine(Hungry());
                            break;
                    }
                }
            }
        }
    }

    public IEnumerator Eat()
    {
        update = false;

        // Pushes the next random reaction back by three seconds.
        triggerRandomAnimation += 3.0f;
        audioSource.Stop();
        animtr.SetTrigger("eat");

        // The eating sound starts one second after the trigger, and a random happy phrase follows
        // once the eating clip has finished.
        yield return new WaitForSeconds(1.0f);
        var c = eatingClips;
        audioSource.PlayOneShot(c);
        yield return new WaitForSeconds(c.length);

        var p = happyPhraseClips[Random.Range(0, happyPhraseClips.Length)];
        audioSource.PlayOneShot(p);
        yield return new WaitForSeconds(p.length);

        // Play without a clip argument resumes audioSource.clip, the idle loop that PlayIdleSound
        // set.
        audioSource.Play();
        
        update = true;
    }

    public IEnumerator Burp()
    {
        update = false;

        audioSource.Stop();
        animtr.SetTrigger("burp");

        var c = burpClips;
        audioSource.PlayOneShot(c);
        yield return new WaitForSeconds(c.length);
        audioSource.Play();

        update = true;
    }

    public IEnumerator Angry()
    {
        update = false;

        triggerRandomAnimation += 3.0f;
        audioSource.Stop();
        animtr.SetTrigger("angry");

        var c = angryClips;
        // Both clips start together and the wait covers only the angry clip, so a longer phrase
        // keeps playing after the loop restarts.
        audioSource.PlayOneShot(c);

        var p = angryPhraseClips[Random.Range(0, angryPhraseClips.Length)];
        audioSource.PlayOneShot(p);

        yield return new WaitForSeconds(c.length);
        audioSource.Play();

        update = true;
    }

    public IEnumerator Hungry()
    {
        update = false;

        audioSource.Stop();
        animtr.SetTrigger("hungry");

        var c = hungryClips;
        audioSource.PlayOneShot(c);
        yield return new WaitForSeconds(c.length);
        audioSource.Play();

        update = true;
    }

    public void PlayIdleSound()
    {
        audioSource.clip = idleClip;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void SetSoftVolume()
    {
        audioSource.volume = 0.15f;
    }

    /// <summary>
    /// Sets 1.0, which is above the 0.7 that Awake starts with.
    /// </summary>
    public void SetNormalVolume()
    {
        audioSource.volume = 1.0f;
    }
}
