using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One card of UIGridGeneric: the option's picture or text, up to three stars for the progress
/// of its achievement card (idAC) and a padlock.
/// </summary>
public class UIGridGenericCard : MonoBehaviour
{
    /// <summary>
    /// True when the last card chosen carries two objects (an option like "3,4").
    /// </summary>
    public static bool cardTwoObjects;

    public Image imgOption;
    public Text textOption;
    public Image[] stars;
    public Color starOnColor = new Color32(242, 201, 76, 255);
    public Color starOffColor = new Color(0, 0, 0, 0.25f);
    public GameObject padlock;

    [HideInInspector]
    public string option;
    [HideInInspector]
    public string idAC;
    [HideInInspector]
    public int starsNumber;

    private Action<string> onSelect;

    public void Set(string option, Sprite sprite, bool showText, Color textColor, Action<string> onSelect)
    {
        this.option = option;
        this.onSelect = onSelect;

        if (imgOption != null)
        {
            imgOption.sprite = sprite;
            imgOption.gameObject.SetActive(sprite != null);
        }
        if (textOption != null)
        {
            textOption.text = option;
            textOption.color = textColor;
            textOption.gameObject.SetActive(sprite == null || showText);
        }

        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(Select);
        }
    }

    public void Select()
    {
        cardTwoObjects = option.Contains(",");
        if (onSelect != null)
        {
            onSelect(option);
        }
    }

    /// <summary>
    /// percentage is 0..100, counted in stars as the challenge controller counts them.
    /// </summary>
    public void SetStars(float percentage)
    {
        starsNumber = ChallengeController.instance.GetStartsByPercentage(percentage);

        if (stars != null)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].color = i < starsNumber ? starOnColor : starOffColor;
            }
        }
    }

    public void EnablePadlock()
    {
        if (padlock != null)
            padlock.SetActive(true);
        GetComponent<Button>().interactable = false;
    }

    public void DisablePadlock()
    {
        if (padlock != null)
            padlock.SetActive(false);
        GetComponent<Button>().interactable = true;
    }
}
