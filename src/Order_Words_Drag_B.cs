/*
 * Drives one draggable word tile: Set gives it an id and label, the trigger callbacks track the
 * slot it last entered, and OnDrop compares its id with that slot's name to report a correct or
 * wrong placement to the challenge.
 */
using UnityEngine;
using UnityEngine.UI;

public class Order_Words_Drag_B : MonoBehaviour
{
    public string id;

    public Text[] texts;
    public BoxCollider2D boxCollider2;

    Transform col;
    Challenge_LIN_VIS_Order_Words_1 mainScript;


    void Awake()
    {
        mainScript = Challenge_LIN_VIS_Order_Words_1.instance;
    }

    public void Set(string word, string wordi18, float blockSize, Vector2 cellSize)
    {
        id = word;
        foreach(Text t in texts)
        {
            t.text = wordi18;
            // Example: blockSize 200 gives font size 50, and the collider covers 60% by 80% of the
            // cell.
            t.fontSize = Mathf.RoundToInt(blockSize / 4f);
        }
        boxCollider2.size = new Vector2(cellSize.x * 0.6f, cellSize.y * 0.8f);
    }

    public void OnDrag()
    {
        // Moving the tile to the last sibling draws it above the other tiles while it is dragged.
        transform.SetAsLastSibling();
        mainScript.PlayWord(id);
        // Clears any slot remembered from before, so a drop counts only if a trigger is entered
        // after this point.
        col = null;
    }

    public void OnDrop()
    {
        if (col == null)
        {
            return;
        }

        if (id == col.name)
        {
            col.gameObject.GetComponent<Order_Words_Slot>().Complete(texts[0].text);
            mainScript.OnTouchCorrectCard();
            // A wrong drop leaves the tile in the scene, so it can be dragged again.
            Destroy(gameObject);
        }
        else
        {
            mainScript.OnTouchIncorrectCard();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        col = collision.transform;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // The remembered slot is cleared only when the collider being left is that slot, so
        // leaving some other collider does not lose it.
        if (col == collision.transform)
        {
            col = null;
        }
    }
}
