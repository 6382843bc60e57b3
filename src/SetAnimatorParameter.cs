using UnityEngine;

/// <summary>
/// Sets parameters of the Animator on this object by name, for code and UI events (the "lets
/// share", "your turn" and "end" cards).
/// </summary>
[RequireComponent(typeof(Animator))]
public class SetAnimatorParameter : MonoBehaviour
{
    Animator animator;

    /// <summary>
    /// Looked up on first use: the cards may be called while still inactive, before any Awake.
    /// </summary>
    Animator GetAnimator()
    {
        if (animator == null)
            animator = GetComponent<Animator>();
        return animator;
    }

    public void activateBoolParameter(string name)
    {
        GetAnimator().SetBool(name, true);
    }

    public void activateTriggerParameter(string name)
    {
        GetAnimator().SetTrigger(name);
    }
}
