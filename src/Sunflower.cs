/*
 * Drives the sunflower character. A tap while idle triggers one of two animations, and Update
 * plays the sneeze or grow sound once when that state is entered. The oneTime flag re-arms both
 * sounds once per tap, so each tapped animation is heard again.
 */
using UnityEngine;

public class Sunflower: Experience
{
    // Animation's HasCode
    private int flowerIdle = Animator.StringToHash("Sunflower State.flower_idle");
    private int flowerSneeze = Animator.StringToHash("Sunflower State.flower_sneeze");
    private int flowerGrowUpDecrease = Animator.StringToHash("Sunflower State.flower_grow_up_decrease");

    // Play animation control
    private bool flowerInSneeze = true;
    private bool flowerInGrowUpDecrease = true;
    
    private bool oneTime = true;

    
    // Use this for initialization
    void Start()
    {
        oneTime = true;
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSunflower();
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == flowerSneeze && flowerInSneeze)
        {
            flowerInSneeze = false;
            flowerInGrowUpDecrease = true;
            Play("sunflower_sneeze");
        }
        else if (stateInfo.fullPathHash == flowerGrowUpDecrease && flowerInGrowUpDecrease)
        {
            flowerInGrowUpDecrease = false;
            flowerInSneeze = true;
            Play("sunflower_growp_up_decrease");
        }
        else
        {
            // This branch runs on any frame outside the two sound states; oneTime limits the reset
            // to the first such frame after Start or after a tap.
            if (oneTime)
            {
                flowerInGrowUpDecrease = true;
                flowerInSneeze = true;
                oneTime = false;
            }
        }
    }
    
    void OnMouseDown()
    {
        // stateInfo here comes from the latest Update, so a tap counts only if that frame showed
        // idle.
        if (stateInfo.fullPathHash == flowerIdle)
        {
            oneTime = true;
            anim.SetInteger("id", Random.Range(0, 2));
            anim.SetTrigger("go");
        }
    }

    void SetAudioSunflower()
    {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds,"Experience", "Character");
    }
}
