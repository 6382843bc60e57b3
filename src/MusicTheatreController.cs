/*
 * Slides a curtain Transform vertically to a preset raised or lowered height. Both public methods
 * reuse one coroutine slot, so a new request stops the current slide and starts again from
 * wherever the curtain is. Only y changes; x and z stay as they were when the slide began.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MusicTheatreController : MonoBehaviour
{
    public Transform mainCurtain;

    public float liftUpMainCurtainPosition;
    public float liftDownMainCurtainPosition;

    private IEnumerator liftMainCurtain;

    public void LiftUpMainCurtain()
    {
        if (liftMainCurtain != null)
        {
            StopCoroutine(liftMainCurtain);
        }

        liftMainCurtain = LiftMainCurtain(liftUpMainCurtainPosition);

        StartCoroutine(liftMainCurtain);
    }

    public void LiftDownMainCurtain()
    {
        if (liftMainCurtain != null)
        {
            StopCoroutine(liftMainCurtain);
        }

        liftMainCurtain = LiftMainCurtain(liftDownMainCurtainPosition);

        StartCoroutine(liftMainCurtain);
    }

    private IEnumerator LiftMainCurtain(float liftPosition)
    {
        // Because the slide starts from the current position, reversing halfway still takes the
        // full three seconds over half the distance.
        var initialPosition = mainCurtain.position;
            
        var toPosition = initialPosition;
        toPosition.y = liftPosition;

        var interpolator = 0f;

        // The duration is fixed whatever the distance: interpolator reaches 1 after 3 seconds.
        var timming = 3f;

        // Vector3.Lerp clamps its factor at 1, so the curtain lands exactly on toPosition and this
        // exact-zero test ends the loop.
        while (!Vector3.Distance(mainCurtain.position, toPosition).Equals(0f))
        {
            interpolator += Time.deltaTime / timming;

            mainCurtain.position = Vector3.Lerp(initialPosition, toPosition, interpolator);

            yield return null;
        }
    }
}
