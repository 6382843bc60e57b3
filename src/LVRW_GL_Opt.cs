/*
 * Drives one draggable word option: Set gives it its id, label and collider size, and trigger
 * events track the collider it currently overlaps. On release, a target whose name equals the id
 * reports a correct drop to Challenge_LIN_VIS_Read_Words_GL_1, and any other target reports a
 * wrong one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LVRW_GL_Opt : MonoBehaviour
{
	public string id;
	public Text[] uiTexts;

    UniversalDragNDrop  nDrop;
    Transform target;

    public void Set (string i, int fSize, Vector2 size)
    {
        id = i;
        foreach (Text t in uiTexts) {
            t.fontSize = fSize;
            t.text = (DataController.instance.GetTextNameCharacter(id)).UCFirst();
        }
        GetComponent<BoxCollider2D> ().size = size;
        nDrop = GetComponent<UniversalDragNDrop> ();
    }

    public void OnPress ()
    {
        Challenge_LIN_VIS_Read_Words_GL_1.instance.PlayAudio (id);
        // The parent is the whole option clone, so moving it to the end draws the dragged word
        // above the other option.
        transform.parent.SetAsLastSibling ();
    }

    public void OnRelease ()
    {
        
		// target holds the last collider entered and not yet left; releasing with no contact does
		// nothing and the word stays where it was dropped.
		if (target != null) {

			if (target.name == id) {
				nDrop.enabled = false;
				Challenge_LIN_VIS_Read_Words_GL_1.instance.OnDropCorrect (id);
				Destroy (gameObject);
			} else {
				Challenge_LIN_VIS_Read_Words_GL_1.instance.OnDropWrong (id);
            }
           
		}
        target = null;
    }

    void OnTriggerEnter2D (Collider2D col)
    {
        target = col.transform;
    }

    void OnTriggerExit2D (Collider2D col)
    {
        // Only leaving the remembered collider clears it, so exiting an earlier overlapped
        // collider keeps the latest target.
        if (target == col.transform)
            target = null;
    }
}
