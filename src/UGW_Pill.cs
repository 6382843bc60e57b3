/*
 * A tappable phrase row. Pressing the row body plays the phrase audio, while OnPressCircle checks
 * the answer and reports it to the challenge. Set sizes the row and its circle from blockSize.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGW_Pill : MonoBehaviour
{
    public string id;
    public Text uiText;
    public Image pill;
    public Image circle;
    public Color32 correctBg;
    public Color32 cicleBg;
    public bool isCorrect;

    private Button m_button;
    private string gender;

    private void Awake()
    {
        m_button = this.GetComponent<Button>();
        m_button.onClick.AddListener(OnPress);
        pill = this.GetComponent<Image>();
    }

    public void Set(string g, string i, string tx, bool c, float size, int fsize)
    {
        id = i;
        uiText.text = tx;
        isCorrect = c;
        uiText.fontSize = fsize;
        gender = g;
        // Example with size 100: the row is 335x80 and the circle 50x50. posX is (80 - 50) / 2 =
        // 15, so the circle sits 15 units left of its anchor.
        float hTotal = size * 0.8f;
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(size * 3.35f, hTotal);
        Vector2 v2Circle = Vector2.one * size / 2;
        float posX = (hTotal - v2Circle.y) / 2;
        circle.GetComponent<RectTransform>().sizeDelta = v2Circle;
        circle.GetComponent<RectTransform>().anchoredPosition = new Vector2(-posX, 0);
    }

    public void OnPressCircle()
    {
        // A correct row disables its button and is recoloured, so it cannot be replayed. An
        // incorrect row stays active.
        if (isCorrect)
        {
            m_button.enabled = false;
            circle.color = cicleBg;
            pill.color = correctBg;
            Challenge_LIN_VIS_Use_Gender_Words_1.instance.OnTouchCorrect(id, gender);
        }
        else
            Challenge_LIN_VIS_Use_Gender_Words_1.instance.OnTouchWrong(id, gender);
    }

    public void OnPress()
    {
        Challenge_LIN_VIS_Use_Gender_Words_1.instance.PlayWordAudio(id);
    }
}
