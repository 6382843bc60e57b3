using UnityEngine;

public class VIS_NAT_Pet_Take_Care_Drag : MonoBehaviour
{
    private Transform trigger;

    /// <summary>
    /// A drop counts as correct only when the box it is over and this item both carry the current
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
        // The last box entered wins; it is cleared after a drop or when the item leaves the box.
        trigger = collision.transform;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (trigger == collision.transform)
            trigger = null;
    }
}
