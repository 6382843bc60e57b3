/*
 * When a 2D trigger is entered while the current curve is animating, it reports an eaten snack to
 * the pattern trace challenge and destroys the colliding object.
 */
using UnityEngine;

public class Pattern_Trace_Experience : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (Challenge_KIN_VIS_Pattern_Trace_1.instance.currentCurveExp.animationState == ExperienceInCurve.AnimStateEIC.moving)
        {
            Challenge_KIN_VIS_Pattern_Trace_1.instance.OnEatenSnack();
            Destroy(collision.gameObject);
        }
    }
}
