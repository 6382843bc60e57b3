using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Letter picker of the cursive tracing challenges in normal mode: one button per letter with
/// its picture; touching one calls back with the letter.
/// </summary>
public class UIGridCursivesLetters : MonoBehaviour
{
    public Transform contentLetters;
    public Button letterButtonPrefab;

    private List<GameObject> buttons = new List<GameObject>();

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void BuildGridLetters(List<string> letters, Action<string> onSelect, List<Sprite> letterImages, CURSIVE_LETTER type)
    {
        foreach (GameObject b in buttons)
        {
            Destroy(b);
        }
        buttons.Clear();

        for (int i = 0; i < letters.Count; i++)
        {
            string letter = letters[i];
            Button button = Instantiate(letterButtonPrefab, contentLetters);
            button.gameObject.SetActive(true);
            button.name = letter;

            Image image = button.GetComponent<Image>();
            if (letterImages != null && i < letterImages.Count && letterImages[i] != null)
            {
                image.sprite = letterImages[i];
            }

            // The label is only a fallback for a letter without a picture.
            Text text = button.GetComponentInChildren<Text>(true);
            if (text != null)
            {
                text.text = type == CURSIVE_LETTER.UPPER ? letter.ToUpper() : letter.ToLower();
                text.gameObject.SetActive(image.sprite == null);
            }

            button.onClick.AddListener(() => onSelect(letter));
            buttons.Add(button.gameObject);
        }
    }
}
