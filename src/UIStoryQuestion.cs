/*
 * A multiple-choice question panel. NewQuestion destroys the previous options, stores the question
 * clip and shows the prompt in the companion banner. AddOption then builds each option hidden and
 * with its button disabled, stacking it downward in the container. ShowOptions plays the question
 * clip and then reveals the options one by one, each preceded by its spoken letter, enabling the
 * buttons only at the end. The expected call order is NewQuestion, then one AddOption per choice,
 * then ShowOptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryQuestion : MonoBehaviour
{
    VFS lettersVfs = new VFS();
    public RectTransform optionsContainer;
    public OptionTextual optionPrefab;
    public RawImage imageQuestion;
    public AudioSource audioSource;
    public AudioSource audioRight;
    public AudioSource audioWrong;
    /// <summary>
    /// Counts the options added since NewQuestion, so the next option gets the letter at that
    /// index.
    /// </summary>
    private int idQuestion;
    public float optionGap = 0.1f;
    public float letterOptionGap = 0.1f;
    public float questionGap = 0.1f;
    public UICompanionMessage bannerCompanion;
    List<OptionTextual> options = new List<OptionTextual>();
    BestFitNormalizer normalizer = new BestFitNormalizer();
    int minBestFit;
    /// <summary>
    /// Running vertical offset for the next option; it starts at 0 and only decreases, so options
    /// stack downward.
    /// </summary>
    float sumPosYOpt;
    public Action onRightAnswer;
    public Action onWrongAnswer;

    void Start()
    {
        ResizeUI();

        lettersVfs = new VFS();

        // With an asset bundle manager present, letter clips load from bundles, otherwise from the
        // project folder; either way the path depends on the current language.
        if (ABManager.GetInstance() != null)
        {
            lettersVfs.useAB = true;
            lettersVfs.AddLocation("Letters/" + DataController.lang + "/");
        }
        else
        {
            lettersVfs.AddLocation("AssetBundle/Sounds Teacher/Letters/" + DataController.lang + "/");
        }
    }

    private void ResizeUI()
    {
        float canvasWidth = GetComponent<RectTransform>().rect.width;
        float canvasHeight = GetComponent<RectTransform>().rect.height;

        // Example: an 1000x800 canvas gives an 800x320 container whose anchored position is 320
        // below its anchor.
        float optionsContainerWidth = canvasWidth * 80 / 100;
        float optionsContainerHeight = canvasHeight * 40 / 100;
        float optionsContainerPosy = canvasHeight * 40 / 100;

        optionsContainer.sizeDelta = new Vector2(optionsContainerWidth, optionsContainerHeight);
        optionsContainer.anchoredPosition = new Vector2(0, -optionsContainerPosy);
    }

    public void NewQuestion(string text, AudioClip clip)
    {
        minBestFit = 1000000;
        audioSource.clip = clip;
        idQuestion = 0;
        sumPosYOpt = 0;
        // Options are destroyed before the list is cleared, otherwise the old objects would stay
        // in the scene.
        foreach (var o in options)
        {
            Destroy(o.gameObject);
        }
        normalizer.Clear();
        options.Clear();

        bannerCompanion.PutInTop();
        bannerCompanion.SetLinesByLeght(text);
        bannerCompanion.ShowMessage(0, false);
    }

    private void Update()
    {
        normalizer.Update();
    }

    IEnumerator ShowOptionsCR()
    {
        int i = 0;

        audioSource.Play();
        // Relies on NewQuestion having set the clip, since the wait uses its length.
        yield return new WaitForSeconds(audioSource.clip.length + questionGap);

        foreach (var o in options)
        {
            yield return null;

            o.gameObject.SetActive(true);
            // 65 is the character code of 'A', so index 0 loads the clip named "A", index 1 loads
            // "B", and so on.
            audioSource.clip = lettersVfs.Get<AudioClip>(((char)(65 + i)).ToString());
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length + letterOptionGap);

            audioSource.clip = o.audioClip;
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length + optionGap);

            i++;
        }

        // Buttons stay disabled until every option has been voiced, so nothing can be picked
        // during narration.
        foreach (var o in options)
        {
            o.GetComponent<Button>().enabled = true;
        }
    }

    public void ShowOptions()
    {
        StartCoroutine(ShowOptionsCR());
    }

    public void AddOption(
        string text,
        Texture2D image,
        AudioClip audio,
        bool isRight = false
    )
    {
        OptionTextual opt = Instantiate(optionPrefab);

        var rtOpt = opt.GetComponent<RectTransform>();
        {
            opt.transform.SetParent(optionsContainer);
            float optionWidth = GetComponent<RectTransform>().rect.width * 80 / 100;
            // Example: a 1000-wide panel gives options of 800 by about 145.5, and the offset then
            // drops by 1.2 times that height, about 174.5.
            float optionHeight = optionWidth / 5.5f;

            rtOpt.sizeDelta = new Vector2(optionWidth, optionHeight);
            rtOpt.anchoredPosition = new Vector2(0, sumPosYOpt);

            sumPosYOpt += -1 * (optionHeight + ((optionHeight * 20) / 100));
        }

        opt.correct = isRight;
        opt.text.text = text.Prepare();
        opt.audioClip = audio;
        opt.letterOption.text = ((char)(65 + idQuestion)).ToString();

        bannerCompanion.ShowMessage(0, false);
        Debug.Log(audio);

        #region Option action
        opt.onSelect = () =>
        {
            audioSource.clip = opt.audioClip;
            // The replay starts after 0.3 s, and the answer callbacks wait 0.5 s plus the clip
            // length, so they fire after the replay finishes.
            audioSource.PlayDelayed(0.3f);

            if (isRight)
            {
                audioRight.Play();

                // Only a right answer disables every button; after a wrong one the buttons stay
                // enabled, so the player can try again.
                foreach (var _opt in options)
                {
                    _opt.GetComponent<Button>().enabled = false;
                }
                if (onRightAnswer != null)
                {
                    SceneUtils.ExecDelayed(this, onRightAnswer, 0.5f + audioSource.clip.length);
                }
            }
            else
            {
                if (onWrongAnswer != null)
                {
                    SceneUtils.ExecDelayed(this, onWrongAnswer, 0.5f + audioSource.clip.length);
                }
                audioWrong.Play();
            }

            return true;
        };
        #endregion

        idQuestion++;
        // The option stays inactive until ShowOptionsCR activates it in turn.
        opt.gameObject.SetActive(false);
        options.Add(opt);

        opt.GetComponent<Button>().enabled = false;

        // The text is registered with the normalizer, which Update ticks every frame; NewQuestion
        // clears it.
        normalizer.AddText(opt.text);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
