/*
 * Drives the claw through its states. While Moving, FixedUpdate slides it along x within -1 to 1,
 * casts a ray down to pick a character tagged "HIT" and draws the line. Launch tweens it down to
 * that character, Catched parents the character to clawCatchPos, and MoveToBox looks for the box
 * of the character's group. A box leads to Release and OnCorrect; no box leads to ReleaseIncorrect
 * and OnIncorrect. Both branches tween the claw back to its start and call Init, and Move and
 * Launch are ignored in every state but Moving.
 */
using UnityEngine;


public class Machine_Claw : MonoBehaviour {



    /// <summary>
    /// Loading lasts between rounds until CreateChars calls Init; the other states follow the catch
    /// sequence.
    /// </summary>
    public enum ClawStatus { Loading, Moving, Falling, Catched, GoingUp, ReleaseInBox }

    public Transform clawCatchPos;
    public ClawStatus clawStatus;
    /// <summary>
    /// Set by Move and multiplied by Time.deltaTime, so a direction of 1 moves one unit per second.
    /// </summary>
    int dir;
    Animator m_animator;
    BoxCollider m_boxCollider;
    LineRenderer m_lineRenderer;

    Vector3 initialPosition;
    float startYpos = 2f;

    /// <summary>
    /// Refreshed on every Moving step from the raycast; Launch does nothing while it is null.
    /// </summary>
    GameObject picked;
    Machine_Char pickedChar;

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_boxCollider = GetComponent<BoxCollider>();
        m_lineRenderer = GetComponent<LineRenderer>();
        // The collider stays off until Init and is turned off again while a character is carried.
        m_boxCollider.enabled = false;
    }


    private void Start()
    {
        clawStatus = ClawStatus.Loading;

        // Keeps x and z but fixes y at startYpos; every return tween goes back here.
        initialPosition = new Vector3(transform.position.x, startYpos, transform.position.z);
        transform.position = initialPosition;
    }

    private void FixedUpdate()
    {
        switch (clawStatus)
        {
            case ClawStatus.Loading: m_lineRenderer.enabled = false; return;
            case ClawStatus.Moving:
                if (dir != 0)
                {
                    transform.position += Vector3.right * dir * Time.deltaTime;
                    Challenge_LIN_KIN_Machine_Words_1.instance.PlayClawMoveSound();
                }

                // A step past the range is undone and dir cleared, so the player must press again.
                // For example, at 0.99 a step of 0.02 reaches 1.01 and is reverted.
                if (transform.position.x > 1 || transform.position.x < -1)
                {
                    transform.position -= Vector3.right * dir * Time.deltaTime;
                    dir = 0;
                }

                m_lineRenderer.enabled = true;
                m_lineRenderer.SetPosition(0, transform.position);

                RaycastHit hit;
                if (Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity))
                {
                    
                    // Any hit without the "HIT" tag clears picked. The line ends at the hit point,
                    // or 10 units down when nothing is hit.
                    if (hit.transform.tag == "HIT") {
                        picked = hit.transform.gameObject;
                        picked.GetComponent<Machine_Char>().Highlight();
                    }
                    else {
                        picked = null;
                    }
                   
                    m_lineRenderer.SetPosition(1, transform.position + Vector3.down * hit.distance);
                }
                else
                {
                    picked = null;
                    m_lineRenderer.SetPosition(1, transform.position + Vector3.down * 10);
                }


                break;
            default: m_lineRenderer.enabled = false; break;
        }
    }

    public void Init()
    {
        pickedChar = null;
        m_animator.SetBool("opened", false);
        m_boxCollider.enabled = true;
        clawStatus = ClawStatus.Moving;
    }

    public void Move(int d)
    {
        if (clawStatus != ClawStatus.Moving) return;

        dir = d;
    }

    public void Launch()
    {
        if (clawStatus != ClawStatus.Moving || picked == null) return;

        Challenge_LIN_KIN_Machine_Words_1.instance.PlayClawFallSound();
        pickedChar = null;
        m_animator.SetBool("opened", true);
        clawStatus = ClawStatus.Falling;


        // Aims 0.1 above the character's position at launch time and reaches it in 1.5 s.
        Vector3 toGo = picked.transform.position;
        toGo.y += 0.1f;

        LeanTween.move(gameObject, toGo, 1.5f).setEaseInOutSine().setOnComplete(Catched);
    }


    /// <summary>
    /// Physics is turned off so the character follows the claw. It is then tweened to zero local
    /// position and rotation under clawCatchPos over 0.3 s before MoveToBox runs.
    /// </summary>
    private void Catched() {

        clawStatus = ClawStatus.Catched;
        pickedChar = picked.GetComponent<Machine_Char>();
        pickedChar.DisablePhysics();
        m_boxCollider.enabled = false;

        picked.transform.SetParent(clawCatchPos);

        LeanTween.rotateLocal(picked, Vector3.zero,0.3f);
        LeanTween.moveLocal(picked, Vector3.zero, 0.3f).setOnComplete(MoveToBox);


    }

    private void MoveToBox() {

        Challenge_LIN_KIN_Machine_Words_1.instance.PlayClawFallSound();
        m_animator.SetBool("opened", false);
        // Boxes exist only for groups in the round, so a null result comes from a distractor with
        // an empty group.
        Transform box = Challenge_LIN_KIN_Machine_Words_1.instance.GetBox(pickedChar.group);

        if (box == null)
        {
            ReleaseIncorrect();
            return;
        }

        Vector3 toGo = box.position;
        toGo.y += 1f;

        // Stops 1 unit above the box before releasing.
        LeanTween.move(gameObject, toGo, 1f).setOnComplete(Release);



    }


    /// <summary>
    /// Reports the miss, hands the character back to its container with a small upward impulse and
    /// returns the claw.
    /// </summary>
    private void ReleaseIncorrect()
    {


        Challenge_LIN_KIN_Machine_Words_1.instance.PlayClawUpSound();
        Challenge_LIN_KIN_Machine_Words_1.instance.PlayMonsterSoundAngry();

        Challenge_LIN_KIN_Machine_Words_1.instance.OnIncorrect(pickedChar.id, pickedChar.group);

        m_animator.SetBool("opened", true);

        pickedChar.BackToParent();
        pickedChar.AddForce();

        clawStatus = ClawStatus.GoingUp;

        LeanTween.move(gameObject, initialPosition, 1f).setOnComplete(Init);



    }

    /// <summary>
    /// The scale-down takes 0.5 s and Hide then deactivates the character; this finishes before the
    /// 1 s return tween calls Init, which clears pickedChar.
    /// </summary>
    private void Release()
    {
        m_animator.SetBool("opened", true);

        if (pickedChar != null)
        {
            Challenge_LIN_KIN_Machine_Words_1.instance.PlayMonsterSoundHappy();

            Challenge_LIN_KIN_Machine_Words_1.instance.OnCorrect(pickedChar.id, pickedChar.group);

            pickedChar.HideText();
            pickedChar.BackToParent();


            LeanTween.scale(pickedChar.gameObject, Vector3.one * 0.25f, 0.5f).setOnComplete(Hide);
        }
        else
        {
            Challenge_LIN_KIN_Machine_Words_1.instance.PlayMonsterSoundAngry();
            Challenge_LIN_KIN_Machine_Words_1.instance.OnIncorrect(pickedChar.id, pickedChar.group);
        }


        Challenge_LIN_KIN_Machine_Words_1.instance.PlayClawUpSound();

        clawStatus = ClawStatus.GoingUp;

        LeanTween.move(gameObject, initialPosition, 1f).setOnComplete(Init);

    }

    private void Hide() {
        pickedChar.gameObject.SetActive(false);
    }
}
