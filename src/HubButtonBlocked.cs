/*
 * A click on a blocked hub button pulses it, scaling to target at once and back to origin after
 * 0.1 s, then shows the invitation window 0.4 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HubButtonBlocked : MonoBehaviour
{
    [HideInInspector]
    public AnimateScaleUpDown animSP;

    private void OnMouseDown()
    {
        StartCoroutine(Run());

        animSP.SetAnimToTarget();
    }

    private IEnumerator Run()
    {
        yield return new WaitForSeconds(0.1f);

        animSP.SetAnimToOrigin();

        yield return new WaitForSeconds(0.4f);

        UIViewsController.instance.ShowWindowsInvitation();
    }
}
