/*
 * Handles clicks on a nail's child. While linked to a Nail_Clavo, each click plays one of six
 * effect sounds and lowers the child by 0.2, up to four times.
 */
using UnityEngine;

public class Nail_Clavo_Move : MonoBehaviour {
    [HideInInspector]
    public Nail_Clavo nailMain;
    bool canUndo;
    int times;

    // Use this for initialization
    void Start () {
        canUndo = true;
        times = 0;
    }

    void OnMouseDown()
    {
        if (canUndo && nailMain != null)
        {
            // Random.Range(1, 7) gives nail_clavo_effect_1 to nail_clavo_effect_6.
            nailMain.Play("nail_clavo_effect_" + Random.Range(1,7)); 
            UndoNail();
            // times is checked before the increment, so clicks at times 0, 1, 2 and 3 all count,
            // and the fourth stops further clicks after a total drop of 0.8.
            if (times == 3)
                canUndo = false;
            times++;
        }
    }

    private void UndoNail()
    {
        float y = transform.localPosition.y - 0.2f;
        // X and Z are reset to 0 on each step, and only Y keeps falling.
        transform.localPosition = new Vector3(0f, y, 0f);
    }
}
