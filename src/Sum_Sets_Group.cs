/*
 * Holds number-equation data and the UI behaviour of one number group. NumberEquation stores two
 * operands and an operator and computes the answer. Sum_Sets_Group lays out the group's number
 * card and draws its connector toward the object tagged HIT. It also reacts when a dropped value
 * matches its own and forwards touches to whichever sum or subtraction challenge instance exists.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class NumberEquation
{
    public int level;
    public bool picked;
    public int first, second;
    public char operatorType;
    public bool canSwap = false;
    public bool isSwapped = false;

    public NumberEquation(int _level, int _first, int _second, bool _canSwap = false, char _operator = '+')
    {
        level = _level;
        first = _first;
        second = _second;
        canSwap = _canSwap;
        operatorType = _operator;
        picked = false;
        isSwapped = false;
    }

    /// <summary>
    /// Swaps the operands only when canSwap is true; isSwapped is not changed here.
    /// </summary>
    public void Swap()
    {
        if (canSwap)
        {
            int temp = first;
            first = second;
            second = temp;
        }
    }

    /// <summary>
    /// Returns the integer result of the operator. With first 7, second 3 and '-' it gives 4, or -4
    /// when isSwapped; with '/' it gives 2 (truncated), or 0 when isSwapped. Any other operator
    /// gives 0.
    /// </summary>
    public int GetResponse()
    {
        int response = 0;
        switch (operatorType)
        {
            case '+':
                response = first + second;
                break;
            case '-':
                response = isSwapped ? response = second - first : response = first - second;
                break;
            case '*':
                response = first * second;
                break;
            case '/':
                response = isSwapped ? response = second / first : response = first / second;
                break;
        }
        return response;
    }
}

public class Sum_Sets_Group : MonoBehaviour
{
    [Header("UI")]
    public int gid;
    public int value;
    public Text uiText;
    public RawImage uiRaw;

    public RectTransform lineConnector;

    public GameObject glow;
    public GameObject checkmark;
    public GameObject bgpiece;

    [Header("Correct Answer Number Components")]
    public GameObject response;
    public RectTransform m_rectTransform;
    public BoxCollider2D m_boxCollider2D;

    // Metodo para establecer datos previos al callback y a la colocacion de configuraciones en la UI 
    public void Set(int id, int val, RenderTexture tex = null, float optsRatio = 1, float zRotation = 0f, float heightCanvas = 1f)
    {
        gid = id;
        value = val;
        uiText.text = "" + value;
        // The font size is half the box width, so optsRatio 120 gives size 60 and a 120 × 156 box.
        uiText.fontSize = Mathf.RoundToInt(optsRatio / 2);
        if (tex != null)
        {
            uiRaw.texture = tex;
        }
        if (lineConnector != null)
        {
            lineConnector.gameObject.SetActive(false);
        }
        response.SetActive(false);
        // The collider takes the same size as the rect gets in the resize below, so it matches the
        // new optsRatio box.
        m_boxCollider2D.size = new Vector2(optsRatio, optsRatio * 1.3f);
        m_rectTransform.name = "" + val;
        m_rectTransform.sizeDelta = new Vector2(optsRatio, optsRatio * 1.3f);
        glow.SetActive(false);
        checkmark.SetActive(false);
        if (bgpiece != null)
        {
            bgpiece.SetActive(false);
        }
    }

    public void ShowResponseEmpty()
    {
        uiText.text = "";
        response.SetActive(true);
    }

    /// <summary>
    /// Points the connector toward the HIT object. It is rotated 110 degrees, negated when the
    /// connector lies to the right of the target, and its height is set to 80% of the distance
    /// between them.
    /// </summary>
    public void ShowLines()
    {
        if (lineConnector != null)
        {
            Vector2 corr = GameObject.FindWithTag("HIT").transform.position;
            Vector2 currPos = lineConnector.transform.position;
            int dir = 1;
            if (lineConnector.transform.position.x > corr.x)
            {
                dir = -1;
            }
            float yDiff = Vector2.Distance(currPos, corr);
            lineConnector.transform.rotation = Quaternion.Euler(0, 0, 110 * dir);
            lineConnector.sizeDelta = new Vector2(lineConnector.sizeDelta.x, yDiff * 0.8f);
            lineConnector.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only a dropped value equal to this group's value triggers feedback: the glow doubles in size
    /// while fading to transparent over one second, the number is revealed, and the checkmark is
    /// hidden again after two seconds.
    /// </summary>
    public void OnEndDragCallback(int val)
    {
        if (value == val)
        {
            glow.SetActive(true);
            RectTransform rect = glow.GetComponent<RectTransform>();
            Color32 toColor = new Color32(255, 255, 255, 0);
            LeanTween.scale(glow.gameObject, Vector3.one * 2, 1f);
            LeanTween.color(rect, toColor, 1f); ;
            checkmark.SetActive(true);
            response.SetActive(true);
            uiText.text = "" + val;
            if (bgpiece != null)
            {
                bgpiece.SetActive(true);
            }
            // Invoke finds the method by its name string, so renaming HideCheckMark breaks this
            // call.
            Invoke("HideCheckMark", 2f);
        }
    }

    private void HideCheckMark()
    {
        checkmark.SetActive(false);
    }

    /// <summary>
    /// Forwards the touch to each challenge singleton that is non-null; if both exist, both receive
    /// it.
    /// </summary>
    public void PlayCountSound()
    {
        if (Challenge_MAT_VIS_1_Sum_Sets.instance != null)
        {
            Challenge_MAT_VIS_1_Sum_Sets.instance.OnTouchedExperienceGroup(gid, value);
        }
        if (Challenge_MAT_VIS_1_Subtraction_Sets.instance != null)
        {
            Challenge_MAT_VIS_1_Subtraction_Sets.instance.OnTouchedExperienceGroup(gid, value);
        }
    }

}
