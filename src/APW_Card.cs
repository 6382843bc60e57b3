/*
 * Flips a word-and-picture card between face down and face up. Set assigns the id, word and sprite
 * and starts the card face down. Show and Hide squash the card horizontally and expand it again,
 * swapping the visibility of its text and image at the midpoint. The face-up half reports the card
 * to Challenge_LIN_VIS_Apply_Plural_Words_3.instance. The open flag stops a repeated Show or Hide
 * call from starting a second flip.
 */
#pragma warning disable 108
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class APW_Card : MonoBehaviour {

    public int id;
    public Text uiText;
    public Image uiImage;
    bool open;
    public bool completed;
    string word;
   
    public void Set(
        int internalId, 
        string word, 
        Sprite spr
    )
    {
        id = internalId;
        this.word = word;
        // The label is the localized name for the word key, lowercased, while the raw key stays in
        // word for the sound and pick callbacks.
        uiText.text = DataController.instance.GetTextNameCharacter(word).ToLower();
        uiImage.sprite = spr;
        HideElements();
    }

    public void Hide(float delay = 0f)
    {
        // open is cleared at once, before the flip ends, so a second Hide during the delay or the
        // animation does nothing.
        if (open)
        {
            StartCoroutine(Blink(false, delay));
            open = false;
        }
    }

    public void Show()
    {
        if (!open)
        {
            Challenge_LIN_VIS_Apply_Plural_Words_3.instance.PlaySound("card_draw", word);
            StartCoroutine(Blink(true));
            open = true;
        }
    }

    /// <summary>
    /// Scales x from 1 down at 10 per second, swaps the elements, then scales back up; at 60 fps t
    /// moves about 0.17 a frame, so each half takes about six frames (0.1 s) after the optional
    /// delay.
    /// </summary>
    IEnumerator Blink(bool show, float delay = 0f)
    {
        float t = 1f;
        float speed = 10f;
        yield return new WaitForSeconds(delay);
        while (t > 0f)
        {
            transform.localScale = new Vector2(t, 1f);
            t -= Time.deltaTime * speed;
            yield return null;
        }

        if (show)
        {
            ShowElements();
        }
        else
        {
            HideElements();
        }

        while (t < 1f)
        {
            transform.localScale = new Vector2(t, 1f);
            t += Time.deltaTime * speed;
            yield return null;
        }
        // t overshoots 1 on its last step, so the scale is set to exactly one.
        transform.localScale = Vector2.one;
    }

    void HideElements()
    {
        uiText.gameObject.SetActive(false);
        uiImage.gameObject.SetActive(false);
    }

    void ShowElements()
    {
        uiText.gameObject.SetActive(true);
        uiImage.gameObject.SetActive(true);
        OnCompleteOpen();
    }

    void OnCompleteOpen()
    {
        // Reached only through ShowElements, so the challenge is told of the pick once the face is
        // revealed mid-flip, not at the moment of the tap.
        Challenge_LIN_VIS_Apply_Plural_Words_3.instance.OnCardPicked(id, word);
    }

    /// <summary>
    /// Marks a matched card: its Button stops taking clicks and the card's own Image gets the named
    /// colour.
    /// </summary>
    public void SetCompleted()
    {
        completed = true;
        GetComponent<Button>().interactable = false;
        GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQ("blue");
    }
}
