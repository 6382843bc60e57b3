using UnityEngine;

public class Character : MonoBehaviour
{
    //Animator
    Animator anim;
    AnimatorStateInfo stateInfo;
    //Hash Layer
    int intro = Animator.StringToHash("Base Layer.character_popup_intro");
    int standBy = Animator.StringToHash("Base Layer.standby");
    int popUp = Animator.StringToHash("Base Layer.character_popup_standby");

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // The Renderer is switched on only once the intro state plays; objects without a Renderer
        // skip this.
        if (stateInfo.fullPathHash == intro && GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().enabled = true;
        }
        if (stateInfo.fullPathHash == popUp)
        {
            // "play" is cleared on reaching the pop-up standby state, so one tap starts one run.
            anim.SetBool("play", false);
        }

    }
    /// <summary>
    /// When mouse Down
    /// </summary>

    void OnMouseDown()
    {
        // Taps count only in standby, using the state read in the last Update.
        if (stateInfo.fullPathHash == standBy)
        {
            anim.SetBool("play", true);
            this.gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
