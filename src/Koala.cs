/*
 * When the koala is clicked while its Animator is idle, this picks one of two animations at
 * random. Update caches the base layer's state each frame for OnMouseDown to read, and swaps the
 * flags while idle.
 */
using UnityEngine;

public class Koala : Experience
{

    /// <summary>
    /// Full-path hashes for matching fullPathHash; only the idle hash is compared.
    /// </summary>
    int koalaIdle = Animator.StringToHash("Koala State.koala_idle");
    int koalaSideTree = Animator.StringToHash("Koala State.koala_side_tree");
    int koalaTree = Animator.StringToHash("Koala State.koala_tree");
    int koalaDownTree = Animator.StringToHash("Koala State.koala_down_tree");

    /// <summary>
    /// All flags start true, so the first idle frame takes Update's first branch.
    /// </summary>
    bool koalaInIdle = true;
    bool koalaInSideTree = true;
    bool koalaInTree = true;
    bool koalaInDownTree = true;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // While idle, the first two branches alternate each frame, swapping which of koalaInIdle
        // and koalaInDownTree is cleared.
        if (stateInfo.fullPathHash == koalaIdle && koalaInIdle) {
            koalaInIdle = false;


            koalaInDownTree = true;
            koalaInSideTree = true;
            koalaInTree = true;
        } else if (stateInfo.fullPathHash == koalaIdle && koalaInDownTree) {
            koalaInDownTree = false;


            koalaInIdle = true;
            koalaInSideTree = true;
            koalaInTree = true;
        } else if (stateInfo.fullPathHash == koalaIdle && koalaInSideTree) {


            koalaInIdle = true;
            koalaInDownTree = true;
            koalaInSideTree = true;
            koalaInTree = true;
        } else if (stateInfo.fullPathHash == koalaIdle && koalaInTree) {
            koalaInTree = false;


            koalaInIdle = true;
            koalaInDownTree = true;
            koalaInSideTree = true;
        }
    }

    private void OnMouseDown()
    {
        // Clicks count only if Update last cached the idle state.
        if (stateInfo.fullPathHash == koalaIdle)
        {
            koalaInIdle = false;

            // The integer overload excludes the upper bound, so id is 0 or 1.
            anim.SetInteger("id", Random.Range(0, 2));
            anim.SetTrigger("go");
        }
    }
}
