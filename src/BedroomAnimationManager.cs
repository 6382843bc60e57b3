/*
 * Gives each of six Inspector-assigned UnityEvents a public parameterless method, so anything able
 * to call a public method can trigger that stage without holding references to its listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public class BedroomAnimationManager : MonoBehaviour
{
    public UnityEvent actionsOnZoomOut;
    public UnityEvent awakeCompanion;
    public UnityEvent enableCompanionAnimator;
    public UnityEvent startLevel;
    public UnityEvent endLevelStartBloom;
    public UnityEvent endLevelEndBloom;
    

    public void ZoomingOut ()
    {
        actionsOnZoomOut.Invoke();
    }

    public void Sunrise()
    {
        awakeCompanion.Invoke();
    }

    public void AnimateCompanion()
    {
        enableCompanionAnimator.Invoke();
    }

    public void StartLevel()
    {
        startLevel.Invoke();
    }

    public void EndLevelStartBloom()
    {
        endLevelStartBloom.Invoke();
    }

    public void EndLevelEndBloom()
    {
        endLevelEndBloom.Invoke();
    }
}
