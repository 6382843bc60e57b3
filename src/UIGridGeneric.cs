using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Option grid of the teacher (CX) levels: one UIGridGenericCard per option, in rows of
/// cardsByRow under contenScrollView, each with the stars of its achievement card. Touching a card
/// calls the challenge back with the option; the challenge then plays it (PlayOption) and keeps
/// it (SetOptions).
/// </summary>
public class UIGridGeneric : MonoBehaviour
{
    public RectTransform contenScrollView;
    public GameObject rowPrefab;
    public UIGridGenericCard cardPrefab;
    public int cardsByRow = 3;
    public float spaceRatio = 0.1f;
    public Image background;
    public AudioSource audioSource;

    [HideInInspector]
    public string[] options;
    [HideInInspector]
    public AudioClip audioOpt;
    [HideInInspector]
    public List<string> specificACs = new List<string>();
    [HideInInspector]
    public List<UIGridGenericCard> templates = new List<UIGridGenericCard>();
    [HideInInspector]
    public Color letterColor = Color.white;
    [HideInInspector]
    public VFS customVfs;

    private List<Sprite> imgs;
    private string acSlug;
    private bool showPadlocks;

    /// <summary>
    /// Card i shows imgs[i] (SetImgs) or, with customVfs, the sprite named like its option; a card
    /// without a picture, or any card with showLetter, shows its option as text in letterColor.
    /// The card's achievement id is specificACs[i] when given, else acSlug + the option.
    /// randomColors tints each card; showPadlocks locks cards after the first without stars;
    /// shuffle puts the cards in random order.
    /// </summary>
    public void BuildGrid(List<string> options, Action<string> onSelect, TYPE_GRID typeGrid = TYPE_GRID.Other, string acSlug = "",
        bool showLetter = false, bool randomColors = false, bool showPadlocks = false, bool shuffle = false)
    {
        this.acSlug = acSlug;
        this.showPadlocks = showPadlocks;

        List<string> order = new List<string>(options);
        if (shuffle)
        {
            for (int i = order.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                string aux = order[i];
                order[i] = order[j];
                order[j] = aux;
            }
        }

        foreach (Transform row in contenScrollView)
        {
            Destroy(row.gameObject);
        }
        contenScrollView.DetachChildren();
        templates = new List<UIGridGenericCard>();

        float width = contenScrollView.rect.width;
        float space = width / cardsByRow * spaceRatio;
        float size = (width - space * (cardsByRow + 1)) / cardsByRow;
        int rows = (order.Count + cardsByRow - 1) / cardsByRow;

        RectTransform rowRect = null;
        for (int i = 0; i < order.Count; i++)
        {
            int col = i % cardsByRow;
            if (col == 0)
            {
                GameObject row = rowPrefab != null ? Instantiate(rowPrefab) : new GameObject("Row", typeof(RectTransform));
                row.transform.SetParent(contenScrollView, false);
                row.SetActive(true);
                rowRect = row.GetComponent<RectTransform>();
                rowRect.anchorMin = rowRect.anchorMax = new Vector2(0.5f, 1f);
                rowRect.sizeDelta = new Vector2(width, size);
                rowRect.anchoredPosition = new Vector2(0, -(space + size / 2) - (i / cardsByRow) * (size + space));
            }

            UIGridGenericCard card = Instantiate(cardPrefab, rowRect);
            card.gameObject.SetActive(true);
            RectTransform cardRect = card.GetComponent<RectTransform>();
            cardRect.anchorMin = cardRect.anchorMax = new Vector2(0.5f, 0.5f);
            cardRect.sizeDelta = new Vector2(size, size);
            int inRow = Mathf.Min(cardsByRow, order.Count - (i - col));
            cardRect.anchoredPosition = new Vector2((col - (inRow - 1) / 2f) * (size + space), 0);

            int index = options.IndexOf(order[i]);
            Sprite sprite = null;
            if (imgs != null && index < imgs.Count)
                sprite = imgs[index];
            else if (customVfs != null)
                sprite = customVfs.Get<Sprite>(order[i], true);

            card.Set(order[i], sprite, showLetter, letterColor, onSelect);
            if (randomColors)
            {
                card.GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQRandom();
            }

            if (index < specificACs.Count)
                card.idAC = specificACs[index];
            else
                card.idAC = acSlug + order[i].ToUpper();

            templates.Add(card);
        }

        contenScrollView.sizeDelta = new Vector2(contenScrollView.sizeDelta.x, space + rows * (size + space));

        RefreshGridValues();
    }

    public void SetImgs(List<Sprite> imgs)
    {
        this.imgs = imgs;
    }

    public void ShowGrid(bool enable = true)
    {
        gameObject.SetActive(enable);
    }

    public void SetRandomColorBackground()
    {
        if (background != null)
        {
            background.color = UIViewsController.instance.GetColorPleIQRandom();
        }
    }

    /// <summary>
    /// Reads each card's progress again: the option's own result in the acSlug card when it has
    /// one, else the percentage of the card's idAC.
    /// </summary>
    public void RefreshGridValues()
    {
        bool lockNext = false;
        foreach (UIGridGenericCard card in templates)
        {
            float percentage = ChallengeController.instance.GetPercentageOptionInAchievementeCard(acSlug, card.option);
            if (percentage <= 0)
            {
                percentage = ChallengeController.instance.GetPercentageAchievementeCard(card.idAC);
            }
            card.SetStars(percentage);

            if (showPadlocks)
            {
                if (lockNext && card.starsNumber == 0)
                    card.EnablePadlock();
                else
                    card.DisablePadlock();
                lockNext = card.starsNumber < 2;
            }
        }
    }

    public void PlayInstruction(AudioClip clip)
    {
        Play(clip);
    }

    public void PlayOption(AudioClip clip)
    {
        audioOpt = clip;
        Play(clip);
    }

    public AudioClip GetInstructionSelect(string path)
    {
        return Resources.Load<AudioClip>(path);
    }

    /// <summary>
    /// Keeps the chosen option; an option holding two objects ("3,4") gives one entry each.
    /// </summary>
    public void SetOptions(string option)
    {
        options = option.Split(',');
    }

    void Play(AudioClip clip)
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
        if (audioSource != null && clip != null)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
