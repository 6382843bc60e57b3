using UnityEngine;

/// <summary>
/// The octopus of the AR experience: a tap starts one of its animations at random through the
/// animator's "id" and "go", as the other animals do.
/// </summary>
public class Octopus : Experience
{
    void Start()
    {
        anim = GetComponentInChildren<Animator>();
    }

    private void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");
    }
}
