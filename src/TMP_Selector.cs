using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lets the child drag across a TMP text to select characters. The running selection is tinted
/// with selectionColor; on release onSelectionEnd gets the first and last character indexes
/// (inclusive). The challenge then marks right words for good (MarkText) or highlights them as a
/// hint (SetHL). Marks and highlights are drawn with TMP mark tags over the plain text.
/// </summary>
public class TMP_Selector : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public TMP_Text textMesh;
    public Color selectionColor = new Color(1f, 0.9f, 0f, 0.5f);
    public Color highlightColor = new Color(1f, 1f, 1f, 0.5f);

    public System.Action<int, int> onSelectionEnd;

    /// <summary>
    /// While set, touches select nothing.
    /// </summary>
    public bool locked;

    private string plainText = "";
    private Color[] marks = new Color[0];
    private bool[] marked = new bool[0];
    private bool[] highlighted = new bool[0];
    private int selectionStart = -1;
    private int selectionEnd = -1;

    void Awake()
    {
        if (textMesh == null)
        {
            textMesh = GetComponent<TMP_Text>();
        }
    }

    public void SetText(string text)
    {
        if (textMesh == null)
        {
            textMesh = GetComponent<TMP_Text>();
        }
        plainText = text;
        marks = new Color[text.Length];
        marked = new bool[text.Length];
        highlighted = new bool[text.Length];
        selectionStart = selectionEnd = -1;
        Refresh();
    }

    public void MarkText(int first, int last)
    {
        for (int i = Mathf.Max(first, 0); i <= last && i < plainText.Length; i++)
        {
            marked[i] = true;
            highlighted[i] = false;
            marks[i] = selectionColor;
        }
        Refresh();
    }

    public bool Marked(int charIndex)
    {
        return charIndex >= 0 && charIndex < marked.Length && marked[charIndex];
    }

    public void SetHL(int first, int last)
    {
        for (int i = Mathf.Max(first, 0); i <= last && i < plainText.Length; i++)
        {
            if (!marked[i])
            {
                highlighted[i] = true;
            }
        }
        Refresh();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (locked)
            return;

        int index = GetCharIndex(eventData);
        selectionStart = selectionEnd = index;
        Refresh();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (locked || selectionStart < 0)
            return;

        int index = GetCharIndex(eventData);
        if (index >= 0 && index != selectionEnd)
        {
            selectionEnd = index;
            Refresh();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (locked || selectionStart < 0)
            return;

        int a = Mathf.Min(selectionStart, selectionEnd);
        int b = Mathf.Max(selectionStart, selectionEnd);
        selectionStart = selectionEnd = -1;
        Refresh();

        if (onSelectionEnd != null)
        {
            onSelectionEnd(a, b);
        }
    }

    int GetCharIndex(PointerEventData eventData)
    {
        return TMP_TextUtilities.FindIntersectingCharacter(textMesh, eventData.position, eventData.pressEventCamera, true);
    }

    bool InSelection(int i)
    {
        if (selectionStart < 0 || selectionEnd < 0)
            return false;
        return i >= Mathf.Min(selectionStart, selectionEnd) && i <= Mathf.Max(selectionStart, selectionEnd);
    }

    Color? ColorAt(int i)
    {
        if (InSelection(i)) return selectionColor;
        if (marked[i]) return marks[i];
        if (highlighted[i]) return highlightColor;
        return null;
    }

    /// <summary>
    /// Rebuilds the shown text: runs of one colour go in one mark tag. Tags are not counted as
    /// characters by TMP, so indexes stay those of the plain text.
    /// </summary>
    void Refresh()
    {
        StringBuilder sb = new StringBuilder();
        Color? open = null;
        for (int i = 0; i < plainText.Length; i++)
        {
            Color? c = ColorAt(i);
            if (c != open)
            {
                if (open.HasValue) sb.Append("</mark>");
                if (c.HasValue) sb.Append("<mark=#").Append(ColorUtility.ToHtmlStringRGBA(c.Value)).Append(">");
                open = c;
            }
            sb.Append(plainText[i]);
        }
        if (open.HasValue) sb.Append("</mark>");
        textMesh.text = sb.ToString();
    }
}
