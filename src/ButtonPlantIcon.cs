/*
 * Drives a draggable plant icon that drops onto a collider named "DropTarget". Trigger callbacks
 * track whether it overlaps the target, and CheckDrop hands the plant and sprite to the
 * challenge's OnDrop and hides the icon. Set must run first, since it caches the components the
 * other methods use.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPlantIcon : MonoBehaviour
{
    public Image icon;

    public EnergyPlant m_energyPlant;

    /// <summary>
    /// Set while a collider named "DropTarget" stays overlapping and cleared when any collider
    /// exits.
    /// </summary>
    public bool isOverTarget;

    RectTransform m_rect;

    CircleCollider2D m_circleCollider2D;

    Button m_button;

    UniversalDragNDrop m_universalDragNDrop;

    public void Set(EnergyPlant e, Sprite spr)
    {
        m_energyPlant = e;

        m_rect = GetComponent<RectTransform>();

        m_circleCollider2D = GetComponent<CircleCollider2D>();

        m_universalDragNDrop = GetComponent<UniversalDragNDrop>();

        m_button = GetComponent<Button>();
        // The listener is added here rather than in Awake, so each Set call adds another OnClick
        // listener.
        m_button.onClick.AddListener(OnClick);

        icon.sprite = spr;

        // Half the rect width as radius makes the circle collider fit the icon's width.
        m_circleCollider2D.radius = (m_rect.rect.width / 2);
    }

    public void CheckDrop()
    {
        if (isOverTarget)
        {
            Challenge_NAT_VIS_Sources_Energy_p2_1.instance.OnDrop(m_energyPlant, icon.sprite);

            // Hiding the icon after a drop stops it from being dropped again.
            gameObject.SetActive(false);
        }
        
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.name == "DropTarget")
        {
            
            isOverTarget = true;
        }
        
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving any collider clears the flag, not only the drop target.
        isOverTarget = false;
    }

    public void DisableDrag()
    {
        m_universalDragNDrop.enabled = false;
    }

    public void EnableDrag()
    {
        m_universalDragNDrop.enabled = true;

        // Clears the flag so an overlap left from before the drag was disabled can't count as a
        // drop.
        isOverTarget = false;
    }

    public void OnClick()
    {
        Challenge_NAT_VIS_Sources_Energy_p2_1.instance.OnClickPlant(m_energyPlant);
    }
}
