/*
 * Runs a multiple-choice story question in which several options may be correct. Either
 * SetQuestion overload loads the prompt and feedback clips, plays the prompt through AskQuestion,
 * replaces the option objects and disables the next button until an option is selected.
 * TouchButtonNext grades the selection. Then ResetQuestion gives feedback and asks again after the
 * clip, or RightAnswer plays the success sound and calls onRight. The normalizer is cleared for
 * each question, given the text options' labels and updated every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryQuestionMulti : MonoBehaviour {
    public UIButtonNextStory buttonNext;

    public UIOptionMultipleSelectionText optionPrefabText;
    public UIOptionMultipleSelectionImage optionPrefabImage;

    public RectTransform optionsContainer;

    public UICompanionMessage bannerCompanion;
    public AudioSource audioSource;
    /// <summary>
    /// Feedback clips, loaded again by each SetQuestion call and played by ResetQuestion.
    /// </summary>
    AudioClip missingOptions;  
    AudioClip wrongOptions;  
    public AudioSource wrongAudio;
    public AudioSource rightAudio;

    private BestFitNormalizer normalizer = new BestFitNormalizer();

    public float padding = 0.1f;

    public int maxQuestions = 4;

    /// <summary>
    /// Options of the current question. SetQuestion destroys and replaces them, and grading walks
    /// this list.
    /// </summary>
    private List<UIOptionMultipleSelection> options = new List<UIOptionMultipleSelection>();

    public Action onWrong;
    public Action onRight;
    private string text;
    private AudioClip clip;

    // Start is called before the first frame update
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        normalizer.Update();
    }

    /// <summary>
    /// wrong is true when a wrong option was picked and false when only correct ones were left out.
    /// The message and clip differ, but the rest is shared.
    /// </summary>
    private IEnumerator ResetQuestion(bool wrong) {
        if (onWrong != null) {
            onWrong();
        }
        wrongAudio.Play();
        if (wrong) {
            bannerCompanion.PutInTop();
            bannerCompanion.SetDobleLineSize(DataController.instance.GetTextCompanion("companion_story_question_try_again"));
            bannerCompanion.ShowMessage(0,false);
            audioSource.clip = wrongOptions;
        } else {
            bannerCompanion.PutInTop();
            bannerCompanion.SetDobleLineSize(DataController.instance.GetTextCompanion("companion_story_question_missing_options"));
            bannerCompanion.ShowMessage(0,false);
            audioSource.clip = missingOptions;
        }

        audioSource.PlayDelayed(0.5f);

        // The clip starts 0.5 seconds late, so this wait leaves about one second after it ends
        // before the options are reset.
        yield return new WaitForSeconds(audioSource.clip.length + 1.5f);

        // Options go back to their normal state and are enabled again before the prompt is
        // repeated.
        foreach(var option in options) {
            option.SetNormal();
        }

        foreach(var option in options) {
            option.Enable();
        }

        AskQuestion();
    }

    private IEnumerator RightAnswer() {
        audioSource.Stop();
        rightAudio.Play();
        // The success sound gets 2.5 seconds before onRight is called.
        yield return new WaitForSeconds(2.5f);
        if (onRight != null) {
            onRight();
        }
    }
    public void TouchButtonNext() {
        bool wrong = false;
        bool missing = false;
        // Example with A and B correct and C wrong: picking A and C marks A correct and C
        // incorrect and counts as wrong, while picking only A counts as missing.
        foreach(var option in options) {
            if (option.selected && option.isCorrect) {
                option.SetCorrect();
            }

            if (option.selected && !option.isCorrect) {
                wrong = true;
                option.SetIncorrect();
            }
            else if (!option.selected && option.isCorrect) {
                missing = true;
            }
        }

        // Input is locked while feedback plays. The next button is enabled again only through an
        // option's onSelect.
        buttonNext.SetDisable();

        foreach(var option in options) {
            option.Disable();
        }

        // A wrong pick takes priority over a missing one, so having both gives the try-again
        // feedback.
        if (wrong) {
            StartCoroutine(ResetQuestion(true));
            return;
        }

        if (missing) {
            StartCoroutine(ResetQuestion(false));
            return;
        }

        StartCoroutine(RightAnswer());
    }

    public void SetQuestion(Story.ImageQuestion question, VFS imageVfs, VFS audioVfs) {
        normalizer.Clear();
        this.text = DataController.instance.GetTextCompanion("companion_story_question_image");
        this.clip = audioVfs.Get<AudioClip>("companion_story_question_image", true);
        wrongOptions = audioVfs.Get<AudioClip>("companion_story_question_try_again", true);
        missingOptions = audioVfs.Get<AudioClip>("companion_story_question_missing_options", true);

        AskQuestion();

        // Destroy takes effect at the end of the frame, so the old children are also detached
        // right away to keep them out of the grid arranged below.
        foreach (var child in options)
        {
            Destroy(child.gameObject);
        }
        optionsContainer.DetachChildren();
        this.options.Clear();
        foreach (var option in question.options)
        {
            var optionGo = Instantiate(optionPrefabImage);
            optionGo.image.sprite = imageVfs.Get<Sprite>(option.imageId, true);
            if (optionGo.image.sprite == null) {
                Debug.LogError("couldn't load sprite " + option.imageId);
            }
            optionGo.isCorrect = option.correct;
            // Any selection enables the next button.
            optionGo.onSelect = () => {
                buttonNext.SetEnable();
            };
            // SetParent keeps the world scale by default, so the local scale is reset to one under
            // the container.
            optionGo.transform.SetParent(optionsContainer);
            optionGo.transform.localScale = Vector3.one;
            this.options.Add(optionGo);
        }

        optionsContainer.GetComponent<StaticGridLayout>().Arrange();

        buttonNext.SetDisable();
    }

    public void SetQuestion(Story.TextQuestion question, VFS audioVfs) {
        normalizer.Clear();
        this.text = LocalizedText.PrepareReversed(question.text);
        this.clip = audioVfs.Get<AudioClip>(question.audioId, true);
        wrongOptions = audioVfs.Get<AudioClip>("companion_story_question_try_again", true);
        missingOptions = audioVfs.Get<AudioClip>("companion_story_question_missing_options", true);

        AskQuestion();

        foreach (var child in options)
        {
            Destroy(child.gameObject);
        }
        optionsContainer.DetachChildren();
        this.options.Clear();
        foreach (var option in question.options)
        {
            var optionGo = Instantiate(optionPrefabText);
            optionGo.isCorrect = option.correct;
            optionGo.questionAudio = audioSource;
            optionGo.clip = audioVfs.Get<AudioClip>(option.audioId, true);
            // Selecting a text option also stops the question audio if it is still playing.
            optionGo.onSelect = () => {
                buttonNext.SetEnable();
                audioSource.Stop();
            };
            optionGo.transform.SetParent(optionsContainer);
            optionGo.textOption.text = LocalizedText.Prepare(option.text);
            optionGo.transform.localScale = Vector3.one;
            this.options.Add(optionGo);
            // Each option's label is added to the normalizer that Update drives.
            normalizer.AddText(optionGo.textOption);
        }

        optionsContainer.GetComponent<StaticGridLayout>().Arrange();
        buttonNext.SetDisable();
    }

    private void AskQuestion() {
        bannerCompanion.PutInTop();
        bannerCompanion.SetDobleLineSize(this.text);
        bannerCompanion.ShowMessage(0f, false);
        audioSource.clip = this.clip;
        audioSource.Play();
    }
}
