/*
 * Runs a story question in which the player drags numbered cards onto story options to put them in
 * order. Start and SetQuestion gather the card and option children, record the option grid
 * positions and scramble the options across them. Update tracks which option a dragged card is
 * over, and the release handler attaches or swaps cards. Once every option holds a card the Next
 * button is enabled. TouchButtonNext then compares each option's index with its card's
 * numOrderSequence and runs Right or Wrong.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryQuestionOrdering : MonoBehaviour
{
    /// <summary>
    /// Fed the option texts in SetQuestion and updated every frame in Update.
    /// </summary>
    BestFitNormalizer normalizer = new BestFitNormalizer();
    public RectTransform optionsContainer;
    public RectTransform cardsContainer;
    public UICompanionMessage bannerCompanion;
    public Action onWrong;
    public Action onRight;
    UICardOrderSequence[] cardsDrag;
    UIOptionOrderSequence[] options;
    /// <summary>
    /// The card being dragged, set by its onDrag handler and cleared on release; Update only checks
    /// hover while it is set.
    /// </summary>
    UICardOrderSequence currentDrag;
    /// <summary>
    /// The option currently under the dragged card, or null; the release handler drops the card
    /// onto it.
    /// </summary>
    UIOptionOrderSequence currentOption;
    public UIButtonNextStory buttonNext;
    public AudioSource audioSource;
    public AudioSource optionsAudioSource;
    public AudioSource wrongAudio;
    public AudioSource rightAudio;
    AudioClip wrongOptions;
    AudioClip introClip;
    AudioClip introClip2;
    string introText;
    string introText2;
    bool attempt1 = false;
    /// <summary>
    /// Returns one entry per direct child of parent, in sibling order, each taken from that child
    /// or its descendants; an entry is null when no such component is found.
    /// </summary>
    private T[] GetChildComponentsInOrder<T>(Transform parent)
    {
        T[] res = new T[parent.childCount];
        for (int i = 0; i < parent.childCount; i++)
        {
            res[i] = parent.GetChild(i).GetComponentInChildren<T>();
        }
        return res;
    }
    /// <summary>
    /// Exchanges both the target position and the index of the two options; swapCards is not read.
    /// </summary>
    void SwapOption(UIOptionOrderSequence a, UIOptionOrderSequence b, bool swapCards = false)
    {
        Vector3 tempPos = a.targetPos;
        a.targetPos = b.targetPos;
        b.targetPos = tempPos;
        int tempIndex = a.index;
        a.index = b.index;
        b.index = tempIndex;
    }
    /// <summary>
    /// Places the option whose index is k at sortedPos[randomized[k]] and snaps its transform
    /// there, so the scramble is visible immediately.
    /// </summary>
    public void DisorderOptions()
    {

        int[] randomized = MathUtils.RandomPermut(options.Length);
        // Reads four entries, so it expects at least four options.
        UnityEngine.Debug.Log(randomized[0] + " " + randomized[1] + " " + randomized[2] + " " + randomized[3]);
        foreach (var o in options)
        {
            o.targetPos = sortedPos[randomized[o.index]];
            o.transform.position = o.targetPos;
        }
    }
    /// <summary>
    /// Moves each option to the slot numbered by its attached card's numOrderSequence. This
    /// requires every option to hold a card.
    /// </summary>
    public void OrderSequences()
    {
        foreach (var o in options)
        {
            o.targetPos = sortedPos[o.cardOrderSequence.numOrderSequence];
        }
    }
    /// <summary>
    /// Grading disables all options, cards and the Next button before either coroutine starts, so
    /// no input is accepted during the feedback.
    /// </summary>
    public void TouchButtonNext()
    {
        bool allright = true;

        foreach (var o in options)
        {

            if (o.index != o.cardOrderSequence.numOrderSequence)
            {
                allright = false;
                o.SetIncorrect();
                o.cardOrderSequence.SetIncorrect();
            }
            else
            {
                o.SetCorrect();
            }
            o.SetDisabled(true);
        }
        foreach (var o in cardsDrag)
        {
            o.enableDrag = false;
        }
        buttonNext.SetDisable();

        if (!allright)
        {
            StartCoroutine(Wrong());
        }
        else
        {
            StartCoroutine(Right());
        }
    }
    /// <summary>
    /// Plays the success sound, slides the options into the chosen order, then waits four seconds
    /// before calling onRight.
    /// </summary>
    IEnumerator Right()
    {
        audioSource.Stop();
        rightAudio.Play();
        OrderSequences();
        yield return new WaitForSeconds(4);
        onRight();
    }
    /// <summary>
    /// Calls onWrong first, then shows and plays the try-again prompt. Afterwards it re-enables
    /// options and cards and repeats the question, leaving cards attached so the player can
    /// rearrange them.
    /// </summary>
    IEnumerator Wrong()
    {
        onWrong();
        wrongAudio.Play();
        bannerCompanion.PutInTop();
        bannerCompanion.SetDobleLineSize(DataController.instance.GetTextCompanion("companion_story_question_try_again"));


        bannerCompanion.ShowMessage(0, false);

        audioSource.clip = wrongOptions;
        audioSource.Play();
        // Waits for the whole try-again clip plus one extra second before input returns.
        yield return new WaitForSeconds(1 + audioSource.clip.length);

        foreach (var o in options)
        {
            o.SetNormal();
            o.SetDisabled(false);
        }
        foreach (var o in cardsDrag)
        {
            o.enableDrag = true;
            o.SetNormal();
        }
        AskQuestion();

    }
    /// <summary>
    /// Grid slot positions in option child order, captured after StaticGridLayout.Arrange;
    /// DisorderOptions and OrderSequences both index into it.
    /// </summary>
    Vector3[] sortedPos;

    /// <summary>
    /// Parent of the dragged card when the drag began; cards go back to it when dropped outside any
    /// option or when displaced by a swap.
    /// </summary>
    Transform lastParent; 
    /// <summary>
    /// Assumes question.options has no more entries than there are cards and options; extra cards
    /// and options are left as they were.
    /// </summary>
    public void SetQuestion(Story.OrderingQuestion question, VFS audioVfs)
    {


        attempt1 = false;
        wrongOptions = audioVfs.Get<AudioClip>("companion_story_question_try_again", true);
        // Existing card instances are kept because Start attached the drag handlers to them;
        // options are fetched again on each call.
        if (cardsDrag == null)
        {
            cardsDrag = GetChildComponentsInOrder<UICardOrderSequence>(cardsContainer);
        }
        options = GetChildComponentsInOrder<UIOptionOrderSequence>(optionsContainer);


        introClip = audioVfs.Get<AudioClip>("companion_story_question_ordering", true);
        introText = DataController.instance.GetTextCompanion("companion_story_question_ordering");
        introClip2 = audioVfs.Get<AudioClip>("companion_story_question_ordering_2", true);
        introText2 = DataController.instance.GetTextCompanion("companion_story_question_ordering_2");

        optionsContainer.GetComponent<StaticGridLayout>().Arrange();
        if (sortedPos == null)
        {
            sortedPos = new Vector3[options.Length];
            for (int i = 0; i < options.Length; i++)
            {
                sortedPos[i] = options[i].targetPos = options[i].transform.position;
            }
        }
        // Shuffling before numbering makes it random which physical card carries which number.
        MathUtils.Shuffle(cardsDrag);
        for (int i = 0; i < question.options.Length; i++)
        {
            cardsDrag[i].transform.SetParent(cardsDrag[i].referenceSlot);
            cardsDrag[i].SetNormal();
            cardsDrag[i].enableDrag = true;
            cardsDrag[i].option = null;
            cardsDrag[i].SetNormal();
            // With 4 options, card i gets label 4-i and numOrderSequence i, while option i gets
            // index 3-i. So the first story option (index 3) is graded correct only with
            // numOrderSequence 3, the card labelled "1", and the last option needs card "4".
            cardsDrag[i].text.text = (question.options.Length - i).ToString();
            cardsDrag[i].numOrderSequence = i;
            // Each card's clip is looked up by its own label text.
            cardsDrag[i].audioSource.clip = audioVfs.Get<AudioClip>(cardsDrag[i].text.text, true);
            options[i].text.text = LocalizedText.Prepare(question.options[i].text);
            options[i].audioSource = this.audioSource;
            options[i].clip = audioVfs.Get<AudioClip>(question.options[i].audioId, true);
            options[i].index = question.options.Length - i - 1;
            options[i].SetNormal();
            options[i].cardOrderSequence = null;
        }
        normalizer.Clear();
        foreach (var o in options)
        {
            normalizer.AddText(o.text);
        }
        DisorderOptions();
        AskQuestion();
    }
    /// <summary>
    /// True only when every option holds a card; an empty options array also returns true.
    /// </summary>
    bool AllSelected()
    {
        foreach (var o in options)
        {
            if (o.cardOrderSequence == null)
                return false;
        }
        return true;
    }
    private void AskQuestion()
    {
        bannerCompanion.PutInTop();
        bannerCompanion.SetDobleLineSize(attempt1 ? introText2 : introText);


        bannerCompanion.ShowMessage(0, false);
        audioSource.clip = attempt1 ? introClip2 : introClip;
        audioSource.Play();

    }
    /// <summary>
    /// Start sets up the same child arrays, gives each card its drag handlers, captures the slot
    /// positions and scrambles the options.
    /// </summary>
    void Start()
    {
        cardsDrag = GetChildComponentsInOrder<UICardOrderSequence>(cardsContainer);
        options = GetChildComponentsInOrder<UIOptionOrderSequence>(optionsContainer);
        foreach (var o in cardsDrag)
        {
            // Reparents the card under this object for the drag and remembers its old parent; the
            // card's clip plays as it is picked up.
            o.onDrag = () =>
            {
                currentDrag = o;
                lastParent = o.transform.parent;
                o.transform.SetParent(transform);
                o.audioSource.Play();
                Debug.Log("dragging");
            };
            // Dropping on an option clears the dragged card's old option. A card already on the
            // target moves to lastParent and takes over that old option, which may be none. The
            // dragged card then goes into the target's cardSlot. Example: with card A on X and
            // card B on Y, dropping A on Y leaves B on X and A on Y.
            o.onRelease = () =>
            {
                if (currentOption)
                {
                    currentOption.SetPressed(false);
                    if (currentDrag != null)
                    {
                        if (currentDrag.option != null)
                        {
                            if (currentDrag.option)
                            {
                                currentDrag.option.cardOrderSequence = null;
                            }
                        }
                    }

                    if (currentOption.cardOrderSequence)
                    {
                        currentOption.cardOrderSequence.option = currentDrag.option;
                        if (currentOption.cardOrderSequence.option == null)
                        {
                            currentOption.cardOrderSequence.transform.SetParent(lastParent);
                        }
                        else
                        {
                            currentOption.cardOrderSequence.transform.SetParent(lastParent);
                            currentOption.cardOrderSequence.option.cardOrderSequence = currentOption.cardOrderSequence;
                        }
                    }
                    if (currentDrag != null)
                    {
                        currentOption.cardOrderSequence = currentDrag;
                        currentDrag.transform.SetParent(currentOption.cardSlot);
                        currentDrag.option = currentOption;
                    }
                }
                else
                {
                    // Dropped outside every option, the card returns to its previous parent and
                    // keeps its option link.
                    currentDrag.transform.SetParent(lastParent);
                }
                currentDrag = null;

                // Next is enabled as soon as all options are filled; this handler never disables
                // it.
                if (AllSelected())
                {
                    buttonNext.SetEnable();
                }

            };
        }
        optionsContainer.GetComponent<StaticGridLayout>().Arrange();
        sortedPos = new Vector3[options.Length];

        for (int i = 0; i < options.Length; i++)
        {
            sortedPos[i] = options[i].targetPos = options[i].transform.position;
        }
        DisorderOptions();
    }
    // Update is called once per frame
    void Update()
    {
        normalizer.Update();

        if (currentDrag)
        {
            // Converts the dragged card's world position into the container's local space so it
            // can be tested against the container rect first.
            var pos = optionsContainer.transform.worldToLocalMatrix.MultiplyPoint(currentDrag.transform.position);

            UIOptionOrderSequence hovered = null;
            if (pos.x > optionsContainer.rect.xMin && pos.x < optionsContainer.rect.xMax && pos.y > optionsContainer.rect.yMin && pos.y < optionsContainer.rect.yMax)
            {
                foreach (var o in options)
                {
                    // Each option is tested in its own local space; if several contain the point,
                    // the last one in the array wins.
                    if (o.GetComponent<RectTransform>().rect.Contains(o.transform.worldToLocalMatrix.MultiplyPoint(currentDrag.transform.position)))
                    {
                        hovered = o;
                    }
                }
            }
            // Pressed highlighting only changes when the hovered option changes, so at most one
            // option shows as pressed.
            if (hovered != currentOption)
            {
                if (currentOption)
                {
                    currentOption.SetPressed(false);

                }
                currentOption = hovered;
                if (currentOption)
                {
                    currentOption.SetPressed(true);
                }
            }
        }
    }
}
