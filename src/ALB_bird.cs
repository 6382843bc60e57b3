/*
 * Controls one bird of the flock. Init tweens each bird into a stacked home slot and links it to
 * the bird before it in the shared list. Once the tween finishes, Update either steers the leader
 * toward the dragged pointer or has the followers trail the bird ahead. Trigger hits with falling
 * cards change the shared score and slider, report the concept result, and flash damage on the
 * whole flock.
 */
using UnityEngine;

public class ALB_bird : MonoBehaviour
{
    public bool isLeader;
    bool isReady;
    bool isTouching;
    Vector3 movePosition;
    Vector3 initialPosition;
    Transform birdToFollow;

    Vector3 firstTouchPos = Vector3.zero;

    Animator anim;

    /// <summary>
    /// Time before which another wrong-touch sound from this follower is suppressed.
    /// </summary>
    float notLeaderTouchDelay;

    Challenge_INTER_KIN_Lead_Flock_1 mainScript;

    public ALB_Face faceShock;

    public void Init(Vector3 pos, int index)
    {
        isTouching = false; ;
        // Birds arrive staggered and stacked. Index 2, for example, ends 2 units above pos and
        // takes 3 seconds to get there.
        float delay = index * 0.5f;
        isReady = false;
        initialPosition = pos;
        initialPosition.y += index;

        if (index > 0)
        {
            // Each follower chains to the bird one index earlier; index 0 gets no target.
            birdToFollow = mainScript.birdList[index - 1].transform;
        }

        this.gameObject.SetActive(true);
        LeanTween.move(this.gameObject, initialPosition, 2f + delay).setEaseInOutSine().setOnComplete(Ready);
    }

    private void Ready()
    {
        isReady = true;
    }

    private void Awake()
    {
        mainScript = Challenge_INTER_KIN_Lead_Flock_1.instance;
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        // Input is ignored until the Init tween calls Ready.
        if (isReady == false)
        {
            return;
        }
        Camera camTouch = mainScript.camTouch;
        float zAdjust = mainScript.zAdjust;

        if (isLeader)//Jika Bird adalah pemimpin
        {
            Vector3 touchPosition = initialPosition;
            // The leader publishes its touch state every frame, and that flag is what switches
            // followers between trailing and returning home.
            mainScript.isTouchingLeader = isTouching;
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if(Input.touchCount > 0 && isTouching)
                {
                    Challenge_INTER_KIN_Lead_Flock_1.instance.HideHandHint();
                    touchPosition = camTouch.ScreenToWorldPoint(Input.GetTouch(0).position);
                    touchPosition.z += zAdjust;
                }
            }
            else
            {
                if (Input.GetMouseButton(0) && isTouching)
                {
                    Challenge_INTER_KIN_Lead_Flock_1.instance.HideHandHint();
                    touchPosition = camTouch.ScreenToWorldPoint(Input.mousePosition);
                    touchPosition.z += zAdjust;
                }
            }
            // The first target seen becomes an origin that later targets are measured from.
            // Because zero marks the origin as unset, a recorded zero origin is replaced on the
            // next frame.
            if (firstTouchPos == Vector3.zero)
            {
                firstTouchPos = touchPosition;
            }
            touchPosition -= firstTouchPos;

            // Height stays at the home slot's y, so only x and z follow the pointer.
            touchPosition.y = initialPosition.y;
            // A lerp factor of deltaTime times 2.5 closes about 4 percent of the gap per frame at
            // 60 fps.
            this.transform.position = Vector3.Lerp(this.transform.position, touchPosition, Time.deltaTime * 2.5f);
        }
        else//Jika Bird bukan pemimpin
        {
            if(mainScript.isTouchingLeader) //Jika pemimpin disentuh
            {
                Vector3 followPos = birdToFollow.position;
                // Trails 1.5 units behind the bird ahead, in z.
                followPos.z -= 1.5f;
                this.transform.position = Vector3.Lerp(this.transform.position, followPos, Time.deltaTime * 2.5f);
            }
            else
            {
                // Touching a follower instead of the leader plays the wrong sound at most once
                // every 4 seconds.
                if(isTouching && notLeaderTouchDelay < Time.time)
                {
                    notLeaderTouchDelay = Time.time + 4;
                    mainScript.PlayWrongBirdTouch();
                }
                this.transform.position = Vector3.Lerp(this.transform.position, initialPosition, Time.deltaTime * 2.5f);
            }
            anim.SetBool("fly_by", mainScript.isTouchingLeader);
        }

        
    }

    /// <summary>
    /// These mouse callbacks need a collider on the bird; isTouching is the flag Update reads.
    /// </summary>
    private void OnMouseDown()
    {
        isTouching = true;
        
    }

    private void OnMouseUp()
    {
        isTouching = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // The last card touched is kept so Score and Damage can report its word id.
        ALB_Face af = other.GetComponent<ALB_Face>();
        if (af != null)
        {
            faceShock = af;
        }
        if (other.name == "face_bad")
        {
            // The card type is read from the name that ALB_Face.Init assigned; Triggered is sent
            // by name.
            other.gameObject.SendMessage("Triggered", SendMessageOptions.DontRequireReceiver);
            Damage();
        }
        else if (other.name == "face_good")
        {
            other.gameObject.SendMessage("Triggered", SendMessageOptions.DontRequireReceiver);
            Score();
        }

    }

    /// <summary>
    /// Raises the score and the slider by one and reports the card's concept as correct.
    /// </summary>
    void Score()
    {
        mainScript.score++;
        mainScript.birdSlider.value++;
        mainScript.PlayCorrect();

        if(faceShock != null)
        {
            mainScript.SetCorrectConcept(Challenge_INTER_KIN_Lead_Flock_1.cards.UAC_IPPRL.ToString(), faceShock.idWord);
            
        }
    }

    void Damage()
    {
        mainScript.score--;
        mainScript.birdSlider.value--;
        mainScript.PlayWrong();

        // Every bird in the flock plays the damage animation, not only the one that was hit.
        foreach (ALB_bird ab in mainScript.birdList)
        {
            ab.SendMessage("DamageEffect", SendMessageOptions.DontRequireReceiver);
        }

        if(faceShock != null)
        {
            mainScript.SetWrongConcept(Challenge_INTER_KIN_Lead_Flock_1.cards.UAC_IPNRL.ToString(), faceShock.idWord);
        }
    }

    void DamageEffect()
    {
        anim.SetTrigger("damage");
    }
}
