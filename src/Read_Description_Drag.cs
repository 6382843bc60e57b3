/*
 * A draggable word tile that matches itself to a phrase slot. Set sizes its collider, label and
 * tab from one block size. While the tile is dragged, trigger events record the slot it overlaps
 * in other. On drop, a slot named like id is completed; any other slot shows an error and the tile
 * returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class Read_Description_Drag : MonoBehaviour
{
    public string id;
    public Image image;
    public Text text;
    public RectTransform tab;

    private BoxCollider2D m_boxCollider2D;
    private UniversalDragNDrop m_universalDragNDrop;

    public Transform other;

    /// <summary>
    /// Set must run before OnDrop, which uses the components cached here; blockSize 100 gives font
    /// size 35 and tab height 55.
    /// </summary>
    public void Set(string i, Sprite spr, float blockSize)
    {
        id = i;
        m_boxCollider2D = GetComponent<BoxCollider2D>();
        m_universalDragNDrop = GetComponent<UniversalDragNDrop>();

        // Sizing
        m_boxCollider2D.size = Vector2.one * blockSize;
        image.sprite = spr;
        text.text = DataController.instance.GetTextNameCharacter(id);
        text.fontSize = Mathf.RoundToInt(blockSize * 0.35f);

        tab.sizeDelta = new Vector2(tab.sizeDelta.x, Mathf.RoundToInt(blockSize * 0.55f));
        tab.offsetMin = new Vector2(0f, tab.offsetMin.y);
        tab.offsetMax = new Vector2(0f, tab.offsetMax.y);
    }

    public void OnDrag()
    {
        Challenge_LIN_VIS_Read_Description_Word_1.instance.PlayWordSound(id);
        // Clearing here means only slots entered during this drag count.
        other = null;
        transform.SetAsLastSibling();
    }

    public void OnDrop()
    {
        if (other == null)
        {
            m_universalDragNDrop.ReturnToOrigin();
            return;
        }

        // Slots must be named by word id for a match.
        if (id == other.name)
        {
            other.GetComponent<Read_Description_Phrase>().Complete();
            Challenge_LIN_VIS_Read_Description_Word_1.instance.OnCorrect(id);
            return;
        }

        other.GetComponent<Read_Description_Phrase>().Error();
        m_universalDragNDrop.ReturnToOrigin();
        Challenge_LIN_VIS_Read_Description_Word_1.instance.OnIncorrect();
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    // Phrase landing slot uses Enter/Exit
    private void OnTriggerEnter2D(Collider2D collision)
    {
        other = collision.transform;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Forget the slot once the tile leaves it
        if (other == collision.transform)
        {
            other = null;
        }
    }
}
