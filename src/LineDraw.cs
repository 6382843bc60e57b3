/*
 * Word card from which a line is dragged. Pointer down stores its name as the shared
 * currentDrawingId, and Update stretches the line from the card to the touch. On release, Validate
 * decides the result: success leaves a copied line and completes the card, failure flashes the
 * error colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LineDraw : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public LineRenderer line;
    public Color32 interactionColor;
    public Color32 completedColor;
    public Color32 errorColor;

    RectTransform rt;
    Image img;
    Text tx;

    Color32 initialColor;

    bool pressed;

    Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir mainScript;

    /// <summary>
    /// Last touch position; it keeps its previous value when no touch is present.
    /// </summary>
    Vector3 finger = Vector3.zero; 

    void Awake()
    {
        mainScript = Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir.instance;
        rt = GetComponent<RectTransform>();
        img = GetComponent<Image>();
        tx = transform.GetChild(0).GetComponent<Text>();
        initialColor = img.color;
    }

    public void OnPointerDown(PointerEventData evt)
    {
        img.color = interactionColor;
        mainScript.inCorrectTransform = null;
        mainScript.currentDrawingId = transform.name;
        mainScript.movingLine = true;
        pressed = true;
        Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir.instance.PlaySound(transform.name);
    }

    public void OnPointerUp(PointerEventData evt)
    {
        img.color = initialColor;
        if (mainScript.Validate())
        {
            // The copy becomes the permanent line, while the original line is reset below for the
            // next drag.
            GameObject temp = Instantiate(line.gameObject);
            temp.name = "LINE";
            temp.GetComponent<LineRenderer>().SetPosition(0, line.GetPosition(0));
            temp.GetComponent<LineRenderer>().SetPosition(1, Camera.main.ScreenToWorldPoint(Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir.instance.inCorrectTransform.position));
            mainScript.tempLines.Add(temp);
            Complete();
            // Disabling stops Update for this card after its match.
            enabled = false;
        }
        else
        {
            Error();
        }
        // Both points go to zero to hide the drag line after any release.
        ResetPos();
        pressed = false;
        mainScript.movingLine = false;
    }

    void ResetPos()
    {
        line.SetPosition(0, Vector3.zero);
        line.SetPosition(1, Vector3.zero);
    }

    void Update()
    {
        if (pressed)
        {
            Vector3 start = Camera.main.ScreenToWorldPoint(transform.position);

            if (Input.touchCount > 0)
            {
                finger = Input.GetTouch(0).position;
            }

            Vector3 end = Camera.main.ScreenToWorldPoint(finger);
            // Zeroing z keeps both ends of the line in the same plane.
            start.z = 0;
            end.z = 0;
            line.SetPosition(0, start);
            line.SetPosition(1, end);
        }
    }

    public void Complete()
    {
        img.color = completedColor;
    }

    public void Error()
    {
        img.color = errorColor;
        Invoke("SetNormal", 1);
    }

    void SetNormal()
    {
        img.color = initialColor;
    }
}
