using UnityEngine;
using UnityEngine.UI;

public class IVTime_Option : MonoBehaviour
{
    Transform tr;

    public void OnDown()
    {
        Challenge_LIN_VIS_Identify_Verb_Time.instance.PlaySound(transform.name);
    }

    public void OnUp ()
    {
        // tr holds the collider the option is over, so releasing off a target does nothing;
        // it is cleared after every drop so one overlap counts once.
        if(tr!=null)
        {
            if(tr.name == transform.name)
            {
                // Name match means the right slot.
                Challenge_LIN_VIS_Identify_Verb_Time.instance.OnDropCorrect(transform.name, tr);
                Destroy(gameObject);
            }
            else
            {
                Challenge_LIN_VIS_Identify_Verb_Time.instance.OnDropWrong(transform.name);
            }
            tr = null;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        tr = collision.transform;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (tr == collision.transform)
            tr = null;
    }
}
