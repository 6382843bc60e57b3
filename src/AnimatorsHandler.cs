/*
 * Looks up a runtime animator controller by exact name in the public list, returning the first
 * match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorsHandler : MonoBehaviour
{
    public List<RuntimeAnimatorController> animators;

    public RuntimeAnimatorController GetAnimator(string name)
    {
        Debug.Log("<audio><animator><handler> - GetAnimator() " + name + " " + animators.Count);
        foreach (RuntimeAnimatorController animator in animators)
        {
            // The name comparison is case-sensitive.
            if (animator.name == name)
            {
                return animator;
            }
        }

        return null;
    }
}
