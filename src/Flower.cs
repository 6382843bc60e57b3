/*
 * Animates a flower that, when clicked while idle, randomly sneezes or grows and shrinks. Update
 * plays a sound once on entering each of those states. Entering one state clears its own flag and
 * re-arms the other, so the same sound does not repeat every frame while that state lasts. After a
 * click, oneTime re-arms both flags on the first frame that matches neither state.
 */
using UnityEngine;

public class Flower : Experience {

    private int flowerIdle = Animator.StringToHash("Flower State.flower_idle");
    private int flowerSneeze = Animator.StringToHash("Flower State.flower_sneeze");
    private int flowerGrowUpDecrease = Animator.StringToHash("Flower State.flower_grow_up_decrease");

    private bool flowerInSneeze = true;
    private bool flowerInGrowUpDecrease = true;

    /// <summary>
    /// Example after a click: the flower is still idle, so the oneTime branch re-arms both flags
    /// and clears itself. Entering sneeze then plays its clip once and clears flowerInSneeze.
    /// Entering grow-decrease plays its clip on sounds[1] and re-arms flowerInSneeze.
    /// </summary>
    private bool oneTime = true;

    // Use this for initialization
    void Start () {
        oneTime = true;
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioFlower();
    }
	
	// Update is called once per frame
	void Update () {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == flowerSneeze && flowerInSneeze)
        {
            flowerInSneeze = false;
            flowerInGrowUpDecrease = true;
            Play("flower_sneeze");
        } else if (stateInfo.fullPathHash == flowerGrowUpDecrease && flowerInGrowUpDecrease)
        {
            flowerInGrowUpDecrease = false;
            flowerInSneeze = true;
            // sounds[1] is the second of the two sources added by SetAudioFlower, played directly
            // rather than through Play.
            sounds[1].clip = soundsHandler.GetSound("flower_growp_up_decrease");
            sounds[1].Play();
        } else if (oneTime)
        {
            flowerInGrowUpDecrease = true;
            flowerInSneeze = true;
            oneTime = false;
        }
    }

    private void OnMouseDown()
    {
        // Clicks are ignored unless the animator is in idle, so an animation already running is
        // never interrupted.
        if (stateInfo.fullPathHash == flowerIdle)
        {
            oneTime = true;
            // The random id is 0 or 1, because the integer maximum of Random.Range is exclusive.
            anim.SetInteger("id", Random.Range(0, 2));
            anim.SetTrigger("go");
        }
    }

    private void SetAudioFlower()
    {
        AddAudioSources(gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
