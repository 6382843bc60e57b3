/*
 * Runs a round in which the player touches cards to pick the options marked correct for one
 * question drawn from the banks. Init fills each child SelectionCard from the question's options,
 * pads any extra cards with filler options and routes every touch to SelectCard. SelectCard counts
 * right picks down toward a win and wrong picks up toward maxMistakes for a loss. Both outcomes
 * set won, so touches are ignored while the closing coroutine plays.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ImageImageMultipleSelectionDynamic : ChallengeDynamic
{
    public Image mainImage;
    SelectionCard[] cards;
    public ImageImageSelectionBank[] banks;
    public ImageOptionBank[] fillerOptionBank;
    public AudioSource audioRight, audioWrong;

    int missingOptions;
    int mistakes = 0;
    protected bool won;
    float cardSoundL;
    public int maxMistakes = 2;

    public bool optionTextInstruction;
    protected ImageImageQuestion o;

    public override int GetTotalOptions()
    {
        // The question is drawn here only. Init reads o without drawing one, so GetTotalOptions
        // must run before Init.
        if (o == null)
            o = banks.GetOption();
        return o.options.Count(p => p.correct);
    }

    protected virtual IEnumerator OnWin()
    {
        won = true;
        // Waits out the touched card's clip, which starts 0.5 s after the touch, with a one-second
        // floor: a 1.2 s clip gives 1.7 s and a 0.3 s clip gives 1 s.
        yield return new WaitForSeconds(Mathf.Max(1, cardSoundL + 0.5f));
        yield return PlayCongrat();
        onFinish?.Invoke();
    }

    IEnumerator OnLose()
    {
        // Reuses the won flag so that SelectCard also ignores touches during the lose sequence.
        won = true;
        yield return new WaitForSeconds(Mathf.Max(1, cardSoundL + 0.5f));
        yield return PlayTryAgain();
        PushBack();
    }

    protected SelectionCard selectedCard;

    void SelectCard(SelectionCard card, bool right)
    {
        if (won)
            return;
        selectedCard = card;
        cardSoundL = card.audioSource.clip.length;
        if (right)
        {
            audioRight.Play();
            card.AnimateRight();
            missingOptions--;

            onRightOption?.Invoke(new OptionData(o.achievementCard, o.optionId.Or(o.audioId)));

            // The win starts with the last correct pick; with three correct options, that is the
            // third right touch.
            if (missingOptions <= 0)
                StartCoroutine(OnWin());
        }
        else
        {
            mistakes++;
            audioWrong.Play();
            card.AnimateWrong();
            onWrongOption?.Invoke(new OptionData(o.achievementCard, o.optionId.Or(o.audioId)));
            // With the default maxMistakes of 2, the second wrong touch starts the lose sequence.
            if (mistakes >= maxMistakes)
                StartCoroutine(OnLose());
        }
        card.audioSource.PlayDelayed(0.5f);
    }

    public override void Init()
    {
        mistakes = 0;
        won = false;
        // Resets the per-round counters, so a repeated Init starts a fresh count of correct
        // options and mistakes.
        missingOptions = o.options.Count(p => p.correct);
        cards = GetComponentsInChildren<SelectionCard>();
        cards.Mess();

        for (int i = 0; i < cards.Length; i++)
        {
            ImageOption option = null;
            // Cards past the question's options get a filler whose audioId differs from every
            // option's and whose spriteId matches no non-null option sprite; six cards and four
            // options give two fillers.
            if (i >= o.options.Length)
                option = fillerOptionBank.GetOption(o2 => !o.options.Any(o => o.audioId == o2.audioId || (o.spriteId != null && o.spriteId == o2.spriteId)));
            else
                option = o.options[i];

            cards[i].image.sprite = GetSprite(option.spriteId);

            // The second image is set only when the card has one and the option names a second
            // sprite.
            if (cards[i].image2 && option.spriteId_2 != "")
                cards[i].image2.sprite = GetSprite(option.spriteId_2);

            cards[i].audioSource.clip = GetAudioClip(option.audioId);
            cards[i].Reset();
            // Copying correct into a local inside the loop gives each card's callback its own
            // answer.
            bool right = option.correct;
            cards[i].onTouch = (c) => { SelectCard(c, right); };
        }

        if (mainImage)
        {
            mainImage.sprite = GetSprite(o.spriteId);
            mainImage.GetComponent<AudioSource>().clip = GetAudioClip(o.audioId);
        }

        // Either plays the question as the standard instruction or plays its text through the main
        // image's own audio source.
        if (optionTextInstruction)
        {
            instructionText = o.text;
            instructionAudioId = o.audioId;
            PlayInstruction();
        }
        else
            PlayInstruction(o.text, mainImage.GetComponent<AudioSource>());
    }
}

[System.Serializable]
public class ImageImageSelectionBank : ChallengeOptionBank<ImageImageQuestion>
{

}

[System.Serializable]
public class ImageImageQuestion
{
    [ExperienceSprite]
    public string spriteId;
    public ImageOption[] options;
    public string achievementCard;
    public string optionId;
    [ExperienceAudio]
    public string audioId;
    public string text;
}

[System.Serializable]
public class ImageOption
{
    [ExperienceSprite]
    public string spriteId, spriteId_2;
    [ExperienceAudio]
    public string audioId;
    public string text;
    public bool correct;
}
