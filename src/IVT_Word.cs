/*
 * A word slot in the verb-tense sentence: a fixed word, the blank an option is dropped onto, or a
 * whole level-four sentence. Only the blank keeps its trigger collider and an id, so IVT_Option
 * can match against it and Complete can fill it.
 */
using UnityEngine;
using UnityEngine.UI;

public class IVT_Word : MonoBehaviour
{
    public string       id;

    public Text         text;
    public GameObject   line;

    RectTransform       rt;
    BoxCollider2D       bc2d;

    [HideInInspector]
    public string       timeWord;

    /// <summary>
    /// A blank (word "") keeps its underline and takes correctId; it is sized from the correct text
    /// so it fits the answer. With blockSize 300, found gives 37.5 × 5 = 187.5 wide by 75 tall.
    /// Filled words lose their collider, so drops on them never register.
    /// </summary>
    public void Set(string timeWord, string correctId, string word, string correct, float blockSize)
    {
        this.timeWord        = timeWord;
        text.text           = word;
        if (word != "")
            line.SetActive(false);
        else
            id              = correctId;
        text.fontSize       = Mathf.RoundToInt(blockSize / 4.0f);


        if (rt == null)
        {
            rt              = GetComponent<RectTransform>();
            rt.sizeDelta    = new Vector2(blockSize / 8.0f * (word == "" ? correct.Length : word.Length), blockSize / 4.0f);
        }

        if (bc2d == null)
        {
            bc2d            = GetComponent<BoxCollider2D>();
        }


        if (rt && word == "")
        {
            bc2d.size = rt.sizeDelta;
        }
        else
            bc2d.enabled = false;
    }

    /// <summary>
    /// Level-four text area, 3.5 blocks wide by half a block tall, with no underline and no id.
    /// </summary>
    public void SetTextArea(string phrase, float blockSize)
    {
        text.text       = phrase;
        text.fontSize   = Mathf.RoundToInt(blockSize / 4.0f);
        line.SetActive(false);

        if (rt == null)
        {
            rt              = GetComponent<RectTransform>();
            rt.sizeDelta    = new Vector2(blockSize * 3.5f, blockSize / 2.0f);
        }
    }

    public void Complete(string w)
    {
        text.text       = w;
        line.SetActive(false);
    }
}
