/*
 * Definition-card drop target. While a line is being dragged, it highlights and reads its
 * definition on hover, and it records in the shared script whether the pointer is over the card
 * matching the dragged word.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LineDetect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler 
{
    public Color32 interactionColor;
    public Color32 completedColor;
    public Color32 errorColor;

    Color32 initialColor;

    Image img;
    Text tx;

    Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir mainScript;

    void Awake()
    {
        mainScript = Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir.instance;
        img = GetComponent<Image>();
        tx = transform.GetChild(0).GetComponent<Text>();
        initialColor = img.color;
    }

    public void OnPointerEnter(PointerEventData evt)
    {
        // Highlight and speech happen only during a drag, and never on an already completed card.
        if (mainScript.movingLine)
        {
            mainScript.currentLineDetect = this;
            if (img.color != completedColor)
            {
                img.color = interactionColor;
                Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir.instance.PlaySound(transform.name + "_desc");
            }
        }

        // Runs on every enter, so the last card entered decides the match at release; exiting a
        // card does not clear it.
        if (mainScript.currentDrawingId == transform.name)
        {
            mainScript.inCorrectTransform = transform;
        }
        else
        {
            mainScript.inCorrectTransform = null;
        }


    }

    public void OnPointerExit(PointerEventData evt)
    {
        if (img.color != completedColor && img.color != errorColor)
        {
            img.color = initialColor;
        }
    }

    public void Complete()
    {
        img.color = completedColor;
    }

    public void Error()
    {
        img.color = errorColor;
        // The error colour reverts to the initial colour after one second.
        Invoke("SetNormal", 1);
    }

    void SetNormal()
    {
        img.color = initialColor;
    }

}
