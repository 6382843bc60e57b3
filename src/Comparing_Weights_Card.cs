/*
 * A UI card that shows a ScaleObject's weight as a dial and a radial fill. Set sizes the parts
 * from cardRatio and resets the card to empty and unclickable. SetValue starts an animation from
 * the last dial and fill state toward value / 12, which FixedUpdate plays out. EnableButton lets
 * the card be clicked. A click asks the challenge to check the object and flashes the card green
 * or red.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;

public class Comparing_Weights_Card : MonoBehaviour
{
    public int value;

    public Color32 GoodColor, BadColor, NormalColor;

    public Image expImage, scaleMeterImage, scaleMeterImageFill;
    public RectTransform scaleMeterDial;
    public ScaleObject obj;

    public ProceduralImage piBorders, cardBackground;
    public GameObject question,  checkMark;

    public UIParticleSystemFX fxParticleUI;

    private RectTransform m_rectImage, m_rectDial;
    private Button m_button;

    private float dt = 0, lastFillAmount, lastRotationValue;

    private int maxValue = 12;
    private float scaleSpeed = 0.5f;
    private float cardRatio;

    private void Awake()
    {
        m_rectImage = expImage.GetComponent<RectTransform>();
        m_rectDial = scaleMeterImage.GetComponent<RectTransform>();
        m_button = GetComponent<Button>();
        m_button.onClick.AddListener(OnClickButton);
        question.SetActive(true);
        scaleMeterDial.gameObject.SetActive(false);
        checkMark.SetActive(false);
    }

    public void Set(float _cardRatio, ScaleObject _obj, Sprite spr)
    {
        cardRatio = _cardRatio;
        scaleMeterDial.gameObject.SetActive(true);
        this.obj = _obj;
        expImage.sprite = spr;
        // Example: a cardRatio of 300 gives a 100-unit image and dial, 6-unit borders and a 6 by
        // about 42.9 needle.
        m_rectImage.sizeDelta = Vector2.one * cardRatio / 3;
        m_rectDial.sizeDelta = Vector2.one * cardRatio / 3;
        piBorders.BorderWidth = cardRatio / 50;
        scaleMeterDial.sizeDelta = new Vector2(cardRatio / 50, cardRatio / 7);
        scaleMeterImageFill.fillAmount = 0;
        value = 0;
        m_button.interactable = false;
        scaleMeterDial.gameObject.SetActive(false);
        cardBackground.BorderWidth = cardRatio / 50;
    }

    public void SetValue(int _value)
    {
        question.SetActive(false);
        scaleMeterDial.gameObject.SetActive(true);
        // Values above 12 are clamped, so the dial never goes past one full turn.
        if (_value > maxValue) _value = maxValue;
        value = _value;
        dt = 0;
        lastFillAmount = scaleMeterImageFill.fillAmount;

        // eulerAngles.z lies from 0 to 360, while the targets are negative. Subtracting 360 puts
        // the start on the same scale, so 270 becomes -90. A z of exactly 0 keeps the previous
        // start value.
        if (scaleMeterDial.eulerAngles.z != 0)
        {
            lastRotationValue = scaleMeterDial.eulerAngles.z - 360;
        }

        Challenge_MAT_VIS_Comparing_Weights_1.instance.PlaySoundScale("dial_up");
    }

    public void EnableButton()
    {
        m_button.interactable = true;
    }

    public void FixedUpdate()
    {
        // dt equals exactly 1 only after the else branch has run, so the animation stops there
        // until SetValue resets dt.
        if (dt == 1) return;

        // Example: a value of 6 gives 0.5, which is half the fill and a rotation of -180 degrees.
        float _value = (value * 100f / maxValue) / 100f;
        float rotationValue = Mathf.Lerp(lastRotationValue, _value * 360 * -1, dt);
        float fillAmount = Mathf.Lerp(lastFillAmount, _value, dt);
        if (dt < 1)
        {
            // At a scaleSpeed of 0.5, one pass takes about 2 seconds of fixed steps. dt can go
            // past 1 here, but Lerp clamps it, and the next step sets dt to 1 and stops the
            // sounds.
            dt += Time.deltaTime * scaleSpeed;
        }
        else
        {
            Challenge_MAT_VIS_Comparing_Weights_1.instance.StopAllSounds();
            dt = 1;
        }
        scaleMeterDial.rotation = Quaternion.Euler(0, 0, rotationValue);
        scaleMeterImageFill.fillAmount = fillAmount;

    }

    private void OnClickButton()
    {
        // Clicks are ignored while the challenge is still checking a card.
        if (Challenge_MAT_VIS_Comparing_Weights_1.instance.isCheckingCard) return;

        if (Challenge_MAT_VIS_Comparing_Weights_1.instance.CheckCard(obj))
        {
            StartCoroutine(SetColor("good"));
        } else
        {
            StartCoroutine(SetColor("bad"));
        }
    }

    private IEnumerator SetColor(string type)
    {
        cardBackground.BorderWidth = 0;
        if(type == "good")
        {
            cardBackground.color = GoodColor;
            checkMark.transform.localScale = Vector3.zero;
            checkMark.SetActive(true);
            LeanTween.scale(checkMark, Vector3.one, 0.5f).setEaseOutBounce();
            fxParticleUI.Play();
        } else
        {
            cardBackground.color = BadColor;
        }
        yield return new WaitForSeconds(1);
        // Only a wrong answer reverts, after one second, to the normal colour and border. A
        // correct card keeps its colour and check mark.
        if (cardBackground.color == BadColor)
        {
            cardBackground.color = NormalColor;
            cardBackground.BorderWidth = cardRatio / 50;
        }
            
    }
}
