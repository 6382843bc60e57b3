/*
 * Moves an EyeLook target between random objectToView entries, holding each for a random time
 * between minFocusTime and maxFocusTime. The cycle stops when the eyes are sent to UIPosition or
 * locked to a given object. Restart restores the initial look speed and reruns Start, which
 * creates and starts a fresh cycle.
 */
using System.Collections;
using UnityEngine;


public class CuriousEyes : MonoBehaviour
{
    public EyeLook eyeLookScr;
    public GameObject[] objectToView;
    public float minFocusTime;
    public float maxFocusTime;
    public bool focusOnTarget;
    public GameObject UIPosition;
    /// <summary>
    /// The running enumerator is stored so StopCoroutine can stop that exact instance.
    /// </summary>
    IEnumerator changeTargetRoutine;

    // Start is called before the first frame update
    void Start()
    {
        focusOnTarget = true;
        changeTargetRoutine = ChangeTarget();
        StartCoroutine(changeTargetRoutine);
    }
    public void setTarget(GameObject target)
    {
        eyeLookScr.target = target;
    }

    IEnumerator ChangeTarget()
    {
        while (focusOnTarget) { 
            // The int Random.Range excludes Length, so every pick is a valid index; an empty array
            // would throw here.
            setTarget(objectToView[Random.Range(0, objectToView.Length)]);
            yield return new WaitForSeconds(Random.Range(minFocusTime, maxFocusTime));

        }
    }

    public void SetViewToFront ()
    {
        focusOnTarget = false;
        StopCoroutine(changeTargetRoutine);
        setTarget(UIPosition);
        // The speed is multiplied by 2.5 on each call, so repeated calls compound it. Restart and
        // LockToTarget set it back to the initial value.
        eyeLookScr.look_speed *= 2.5f;
    }

    public void Restart()
    {
        StopCoroutine(changeTargetRoutine);
        eyeLookScr.look_speed = eyeLookScr.GetInitLookSpeed();
        Start();
    }

    public void LockToTarget (GameObject objectToView)
    {
        focusOnTarget = false;
        StopCoroutine(changeTargetRoutine);
        setTarget(objectToView);
        eyeLookScr.look_speed = eyeLookScr.GetInitLookSpeed();
    }

}
