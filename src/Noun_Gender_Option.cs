/*
 * A draggable pill holding one noun option: Set labels it, Click speaks it, and Validate checks
 * the last collider it touched against its id, then reports to the challenge.
 */
using UnityEngine;
using UnityEngine.UI;

public class Noun_Gender_Option : MonoBehaviour {

    private string id;
    /// <summary>
    /// Last transform entered; cleared on exit and after Validate.
    /// </summary>
    private Transform trans;

    public void Set(string id) {
        this.id = id;
        transform.name = id;
        string localizedName = DataController.instance.GetTextNameCharacter(id);
        // Own names keep their casing; all other names are lowercased.
        transform.GetChild(0).GetComponent<Text>().text = StringUtils.IsOwnName(id) ? localizedName : localizedName.ToLower();
    }

    public void Click() {
        Challenge_LIN_VIS_Noun_Gender.instance.PlaySound(id);
    }

    /// <summary>
    /// Only a match removes the pill; either way, the contact is forgotten.
    /// </summary>
    public void Validate() {
        if (trans != null) {
            if (id == trans.name) {
                Challenge_LIN_VIS_Noun_Gender.instance.OnDropCorrect(id);
                Destroy(gameObject);
            }
            else {
                Challenge_LIN_VIS_Noun_Gender.instance.OnDropWrong(id);
            }
            trans = null;
        }
    }

    void OnTriggerEnter2D(Collider2D collision) {
        Debug.Log(collision.transform.name);
        trans = collision.transform;
    }

    void OnTriggerExit2D(Collider2D collision) {
        if (trans == collision.transform) {
            trans = null;
        }
    }
}
