using UnityEngine;
using UnityEngine.UI;

public class Sort_Alpha_Option : MonoBehaviour
{
    public SortWord sortWord;
    public Transform obj;
    public Text text;

    Sprite sprite;

    public void Set(SortWord sw, Sprite sp) {
        sortWord = sw;
        sprite = sp;
        gameObject.GetComponent<Image>().sprite = sp;
        text.text = StringUtils.UCFirst (sw.GetWord());
    }

    public void OnPick()
    {
        Challenge_LIN_VIS_Sort_Alpha.instance.PlaySound(sortWord.id);
    }

    /// <summary>
    /// A drop is judged against the drop box this option is over; obj is cleared on success or
    /// when the option leaves the box, so a wrong drop keeps it set.
    /// </summary>
    public void Validate()
    {
        if (obj != null)
        {
            //correct
            if (obj.name == sortWord.id)
            {
                // The option's sprite is shown inside the box before it is hidden by
                // OnDropCorrect.
                obj.GetChild(1).GetChild(0).GetComponent<Image>().sprite = sprite;
                Challenge_LIN_VIS_Sort_Alpha.instance.OnDropCorrect(gameObject, sortWord.id);
                obj = null;
            }
            else
            {
                Challenge_LIN_VIS_Sort_Alpha.instance.OnDropWrong(sortWord.id);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(collision.name);
        // Each trigger entry overwrites the target, so the last box entered before release decides
        // where the option counts as dropped.
        obj = collision.transform;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (obj == collision.transform)
            obj = null;
    }
}
