using UnityEngine;

public class VIS_NAT_Pet_Take_Care_Drag : MonoBehaviour
{
    private Transform trigger;

    /// <summary>
    /// A drop counts as correct only when the last touched box and this item both carry the current
    /// point's name; any other box is reported as incorrect, and a drop over no box does nothing.
    /// </summary>
    public void OnDrop()
    {
        if (trigger == null)
            return;

        if (trigger.name == gameObject.name)
        {
            if (Challenge_VIS_NAT_Pet_Take_Care_1.instance.currentPoint.point.ToString() == gameObject.name)
            {
                //  HIDE INDICATION IN PET
                trigger.GetChild(2).gameObject.SetActive(false);

                Challenge_VIS_NAT_Pet_Take_Care_1.instance.OnCorrect(trigger);
                gameObject.SetActive(false);

                trigger = null;
                return;
            }
        }

        Challenge_VIS_NAT_Pet_Take_Care_1.instance.OnIncorrect(trigger.name);

        trigger = null;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The last box entered wins; it is cleared only after a drop, not when the item leaves the
        // box.
        trigger = collision.transform;
    }
}
