/*
 * Runs a one-question challenge in which a paragraph is shown and narrated before the word cards
 * appear. Init fills the shuffled cards from the question, marks as right the card that got option
 * 0, and starts InitCR to sequence the instruction, narration and card reveal. The first touch on
 * any card decides the outcome through SelectCard. A right pick leads to the congratulation and
 * onFinish; a wrong pick leads to the try-again clip and PushBack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParagraphWordSelectionDynamic : ChallengeDynamic
{
    public Image image;
    public Text paragraph; 
    public SelectionCard[]  cards;
    public ParagraphWordSelectionBank[] banks;
    ParagraphWordQuestion   o;

    public AudioSource audioRight;
    public AudioSource  audioWrong;
    AudioClip   paragraphClip;
    public override int GetTotalOptions()
    {
        return 1;
    }

    IEnumerator AnimateRight()
    {
        yield return new WaitForSeconds(1); 
        yield return PlayCongrat();
        onFinish?.Invoke();
    }

    IEnumerator AnimateWrong()
    {
        yield return new WaitForSeconds(1);
        yield return PlayTryAgain();
        PushBack();
    }

    /// <summary>
    /// Set by the first selection, right or wrong, and cleared only in Init, so later touches are
    /// ignored until Init runs again.
    /// </summary>
    bool            won         = false;
    void SelectCard(SelectionCard card, bool right)
    {
        if (won)
        {
            Debug.Log("already won");
            return;
        }
        won = true;

        if(right)
        {
            audioRight.Play();
            card.AnimateRight();
            onRightOption?.Invoke(new OptionData(o.achievementCard, o.audioId));
            StartCoroutine(AnimateRight());
        }
        else
        {
            audioWrong.Play();
            card.AnimateWrong();
            onWrongOption?.Invoke(new OptionData(o.achievementCard, o.audioId));
            StartCoroutine(AnimateWrong());
        }

        card.audioSource.PlayDelayed(0.5f);
    }

    IEnumerator InitCR()
    {
        foreach (var card in cards) { card.gameObject.SetActive(false); }

        PlayInstruction();

        yield return new WaitForSeconds(audioSource.clip.length);

        // Init gave the image's AudioSource the paragraphClip, which is why the next wait uses
        // that clip's length.
        image.GetComponent<InteractiveElement>().OnTouch();

        yield return new WaitForSeconds(paragraphClip.length);

        foreach (var card in cards) { card.gameObject.SetActive(true); }

    }

    public override void Init()
    {
        // A question is drawn only once; calling Init again reuses it and only resets the cards.
        if (o == null)
        {
            o = banks.GetOption();
        }

        won = false;
        paragraph.text = o.paragraphText;
        paragraphClip = GetAudioClip(o.audioId);
        image.sprite = Experience.GetExperienceCardSprite(o.imageId);
        image.GetComponent<AudioSource>().clip = paragraphClip;
        MathUtils.Mess(cards);
        for (int i = 0; i < cards.Length; i++)
        {
            var option = o.options[i];

            cards[i].Reset();
            cards[i].text.text = option.text;
            cards[i].audioSource.clip = GetAudioClip(option.audioId);
            bool right = i == 0;
            // right is declared inside the loop, so each lambda captures its own value.
            cards[i].onTouch = (ca) => SelectCard(ca, right);
        }

        StartCoroutine(InitCR());
    }

}
