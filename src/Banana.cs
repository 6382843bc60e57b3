/*
 * Starts the banana's child Animator on animation id 2 as soon as the behaviour starts.
 */
using UnityEngine;

public class Banana: Experience
{
    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        anim.SetInteger("id", 2);
        anim.SetTrigger("go");
    }
}
