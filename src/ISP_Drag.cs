/*
 * Drag piece for the joining round: pressing plays its sound and makes its body dynamic but fully
 * frozen, each collision records the touched piece, and releasing reports that pair to the
 * challenge instance unless ignore is set.
 */
using UnityEngine;

public class ISP_Drag : MonoBehaviour
{
    private Rigidbody2D rb2s;
    private Transform tr;

    private bool active;
    public bool ignore;

    private void Awake()
    {
        rb2s = GetComponent<Rigidbody2D>();
    }

    public void OnDown()
    {
        if (ignore)
            return;
        Challenge_LIN_VIS_Identify_Subject_Predicate.instance.PlaySound(transform.name);

        // A dynamic body lets contacts fire, while FreezeAll stops physics from moving it.
        rb2s.bodyType = RigidbodyType2D.Dynamic;
        rb2s.constraints = RigidbodyConstraints2D.FreezeAll;
        active = true;
    }

    public void OnUp()
    {
        if (ignore)
            return;
        rb2s.bodyType = RigidbodyType2D.Kinematic;

        if (tr != null && active)
        {
            Challenge_LIN_VIS_Identify_Subject_Predicate.instance.OnDrop(transform, tr);
        }

        tr = null;
        active = false;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        tr = collision.transform;
    }
}
