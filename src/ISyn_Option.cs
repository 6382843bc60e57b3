/*
 * Each spawned option tracks the trigger collider it currently overlaps. Pressing plays its word
 * and raises it, and releasing reports the drop to the synonym challenge's static instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A draggable answer; the drop is judged on release against the collider it is over.
/// </summary>
public class ISyn_Option : MonoBehaviour
{
    public string id;
    public Text uiText;
    public bool correct = false;

    private Transform match;

    public void Set(string i, string t, int fontSize, bool c){
        id = i;
        uiText.text = t;
        uiText.fontSize = fontSize;
        correct = c;

        // The collider matches the grid cell size, so overlap detection covers the whole visible
        // option.
        gameObject.GetComponent<BoxCollider2D>().size = Challenge_LIN_VIS_Identifies_Synonyms_1.instance.glgOptions.cellSize;
    }

    public void OnPress(){
        Challenge_LIN_VIS_Identifies_Synonyms_1.instance.PlayWord(id);
        // Moving it to the end of its parent's children draws it above its siblings while dragged.
        transform.SetAsLastSibling();
    }

    public void OnRelease(){
        if(match != null){
            // Correct only when the overlapped object's name equals this id and this option
            // carries the correct flag. Any other overlap counts as wrong, and a release over
            // nothing reports nothing.
            if(match.name == id && correct){
                Challenge_LIN_VIS_Identifies_Synonyms_1.instance.OnDropCorrect(id);
                gameObject.SetActive(false);
            }else{
                Challenge_LIN_VIS_Identifies_Synonyms_1.instance.OnDropWrong(id);
            }
        }
        // Cleared on every release, so an old overlap can't score a later drop.
        match = null;
    }

    void OnTriggerEnter2D(Collider2D col){
        match = col.transform;
    }

    void OnTriggerExit2D(Collider2D col){
        // Clears only when leaving the tracked collider, so exiting an older overlap keeps the
        // current match.
        if(match == col.transform)
            match = null;
    }
}
