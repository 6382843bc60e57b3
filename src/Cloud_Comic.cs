/*
 * Shows and hides a comic cloud by setting the Animator on the first child to id 0 or 1 and firing
 * its go trigger.
 */
using UnityEngine;

public class Cloud_Comic : Experience
{
    private void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
    }
    
        public void ShowCloud()
    
    {
        anim.SetInteger("id", 0);
        anim.SetTrigger("go");
    }
    
        public void HideCloud()
    
    {
        anim.SetInteger("id", 1);
        anim.SetTrigger("go");
    }
}
