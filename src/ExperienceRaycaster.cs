/*
 * Makes an object tappable. Set stores an id and a receiver and adds a unit box collider; each
 * accepted tap pulses the object's scale and sends OnTouchExperience with the id to the receiver.
 */
using UnityEngine;

public class ExperienceRaycaster : MonoBehaviour
{
    private string expId="";
    private GameObject callback;
    /// <summary>
    /// Starts false, so taps do nothing until EnableInteraction is called.
    /// </summary>
    private bool enabled;
    private Vector3 iScale;

    public void Set(string id,GameObject callbackGameObject)
    {
        expId = id;
        callback = callbackGameObject;
        BoxCollider bc=this.gameObject.AddComponent<BoxCollider>();
        bc.size = Vector3.one;
        // The center is raised half a unit so the unit box sits on top of the object's pivot.
        bc.center = new Vector3(0, .5f, 0);

        iScale = this.transform.localScale;
    }

    public void OnMouseDown()
    {
        if (enabled)
        {
            // Taps are skipped while a tween runs, so pulses don't stack and the callback doesn't
            // fire again mid-pulse. Each pulse goes to 1.2 times the stored base scale and back
            // once.
            if (LeanTween.isTweening(this.gameObject) == false)
            {
                LeanTween.scale(this.gameObject, iScale * 1.2f, .2f).setLoopPingPong(1).setEaseInOutSine();
                callback.SendMessage("OnTouchExperience", expId);
            }
        }
    }

    public void EnableInteraction()
    {
        enabled = true;
    }

    public void DisableInteraction()
    {
        enabled = false;
    }

}
