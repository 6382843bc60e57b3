/*
 * Snaps one assigned object onto this trigger's position when it enters, ignoring every other
 * collider.
 */
using UnityEngine;

public class ChallengeLevel3a : MonoBehaviour
{
    public GameObject snappingObject;

    private bool isClose;

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject != snappingObject) return;

        // Flagging it as an example makes ChallengeLevel1c.OnTriggerEnter skip it as well.
        other.GetComponent<BalloonDrag>().isExample = true;
        other.GetComponent<BalloonDrag>().isTouched = false;
        snappingObject.transform.position = this.transform.position;
    }

    public void OnTriggerExit(Collider other)
    {
    }

    public void Check()
    {
        if (!isClose) return;
        snappingObject.transform.position = this.transform.position;
    }
}
