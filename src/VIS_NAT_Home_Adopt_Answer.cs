/*
 * Drives one answer button of the home-adoption challenge: Set fills it with a question, icon and
 * optional badge, and a click reports it to the challenge instance unless Complete has already
 * shown its check mark.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class VIS_NAT_Home_Adopt_Answer : MonoBehaviour
{
    public Image icon;
    public GameObject checkMark, special;
    private Button m_button;

    public Challenge_VIS_NAT_Home_Adopt_1.LostPetQuestion lostPetQuestion;

    private void Awake()
    {
        m_button = GetComponent<Button>();
        m_button.onClick.AddListener(OnClick);
    }

    /// <summary>
    /// Hides the check mark and sizes the special badge at one fifth of blockSize.
    /// </summary>
    public void Set(Challenge_VIS_NAT_Home_Adopt_1.LostPetQuestion lpq, float blockSize, Sprite spr, bool isSpecial = false)
    {
        lostPetQuestion = lpq;
        checkMark.SetActive(false);

        icon.sprite = spr;

        special.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize / 5;

        special.SetActive(isSpecial);
    }

    public void Complete()
    {
        checkMark.SetActive(true);
    }

    private void OnClick()
    {
        // A completed answer ignores further clicks.
        if (checkMark.activeInHierarchy)
            return;

        Challenge_VIS_NAT_Home_Adopt_1.instance.OnTouchAnswer(this);
    }
}
