/*
 * Runs a one-question challenge. Init draws a question from the banks, shuffles the option cards,
 * fills the first cards with the question's option texts and audio, and plays the instruction. The
 * two coroutines handle a pick and receive the card's index string. Both lock every card, dim the
 * other cards and report the result. They then play a feedback sound, the picked card's audio and
 * a closing clip in turn, waiting out each clip's length. A wrong pick ends by restoring alpha and
 * interaction; a right pick leaves the cards locked and raises onFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageTextSelectionDynamic : ChallengeDynamic
{
    public Image   image;

    public ChallengeCard[] optionCards;
    public ImageTextSelectionBank[]   banks;
    ImageTextQuestion   q;
    public AudioSource  soundRight;
    public AudioSource  soundWrong;
    string ac;

    public bool optionTextInstruction = false;

    IEnumerator OnTouchIncorrectCard(string idx)
    {
        foreach (var c in optionCards) { c.interaction = false; }

        foreach (var c in optionCards)
            if (c.i18id != idx)
                c.GetComponent<CanvasGroup>().alpha = 0.5f;

        onWrongOption?.Invoke(new OptionData(q.achievementCard, q.optionId));

        soundWrong.Play();
        yield return new WaitForSeconds(soundWrong.clip.length);

        // idx is parsed as an array index, which matches the i.ToString() id passed to Set in
        // Init.
        optionCards[int.Parse(idx)].GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(optionCards[int.Parse(idx)].GetComponent<AudioSource>().clip.length);

        foreach (var c in optionCards)
            if (c.i18id != idx)
                c.GetComponent<CanvasGroup>().alpha = 1f;


        audioSource.clip = ChallengeController.instance.GetAudioClipTryAgain();
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);


        foreach (var c in optionCards) { c.interaction = true; }
    }

    IEnumerator OnTouchCorrectCard(string idx)
    {
        foreach (var c in optionCards) { c.interaction = false; }

        foreach (var c in optionCards)
            if (c.i18id != "0")
                c.GetComponent<CanvasGroup>().alpha = 0.5f;

        // right
        onRightOption?.Invoke(new OptionData(q.achievementCard, q.optionId));

        soundRight.Play();
        yield return new WaitForSeconds(soundRight.clip.length);

        optionCards[int.Parse(idx)].GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(optionCards[int.Parse(idx)].GetComponent<AudioSource>().clip.length);

        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        onFinish?.Invoke();
    }

    public override void Init()
    {
        q = banks.GetOption();

        // Shuffling before filling puts option 0, the only one given true as Set's last argument,
        // on a random card.
        MathUtils.Mess(optionCards);
        for (int i = 0; i < q.options.Length; i++)
        {
            optionCards[i].GetComponent<AudioSource>().clip = GetAudioClip(q.options[i].audioId);
            optionCards[i].GetComponentInChildren<Text>().text = q.options[i].text;
            optionCards[i].Set(gameObject, i.ToString(), (Sprite)null, i == 0);
        }

        ac = q.achievementCard;

        if (image)
        {
            image.sprite = Experience.GetExperienceCardSprite(q.spriteId);
            image.GetComponent<AudioSource>().clip = GetAudioClip(q.audioId);
        }

        // When this is set, the question's own text and audio replace the instruction that
        // PlayInstruction plays.
        if(optionTextInstruction)
        {
            instructionText = q.text;
            instructionAudioId = q.audioId;
        }
        PlayInstruction();


    }

    public override int GetTotalOptions()
    {
        return 1;
    }
}
