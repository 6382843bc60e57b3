/*
 * Draggable letter card on a UI canvas. Touching it plays the letter's sound; dragging moves it
 * with the pointer at world-card size and plays the sound once per drag. On drop, a correct card
 * over one of its containers snaps into that slot, hides the slot's background, bumps
 * mainScript.piecesFilled and runs the success sequence. A wrong card, or a drop outside the
 * containers, returns to originalPos at normal size and runs the failure sequence.
 * mainScript.canMoveLetterPiece is shared by the cards and acts as a lock while feedback audio
 * plays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UILetterPiece : Experience, IDragHandler, IDropHandler{
    public Text textLetter;
    public Image borderPiece;
    public Image backgroundPiece;
    public AudioSource audioSource;

    [HideInInspector]
    public string letter;
    public Challenge_LIN_VIS_Vowel_Sequence_Cards_1 mainScript;
    public List<RectTransform> containersToFill;
    /// <summary>
    /// Set by ReviewContainers on correct drops; the wrong-option branch of OnDrop reads it as
    /// already assigned.
    /// </summary>
    public RectTransform containerToFill;
    [HideInInspector]
    public bool correctOption;
    [HideInInspector]
    public bool canDrag;
    [HideInInspector]
    public Vector2 originalPos;
    /// <summary>
    /// Set on the first OnDrag of a drag and cleared in OnDrop, so the letter sound plays once per
    /// drag.
    /// </summary>
    bool firstTimeDrag;
    bool overContainer;
    AudioClip audioClip;

    public void SetLetter(string c)
    {
        letter = c;
        textLetter.text = c;
    }

    public void SetColorPiece(Color c)
    {
        borderPiece.color = c;
        backgroundPiece.color = c;
    }

    void OnMouseDown()
    {
        TouchCard();
    }

    public void TouchCard()
    {
        // Moving to the last sibling draws the card above the other cards.
        transform.SetAsLastSibling();
        PlayNameLetter();
    }

    void PlayNameLetter()
    {
        // Consonants use the phonetic clip and vowels the teacher's letter clip, both keyed by the
        // uppercase letter; a null clip plays nothing.
        if (IsAConsonant(letter))
        {
            audioSource.clip = GetAudioClipAlphabetPhonetic(letter.ToUpper());
        }
        else
        {
            audioSource.clip = GetAudioClipTeacherLetter(letter.ToUpper());
        }

        if (audioSource.clip != null)
        {
            audioSource.Play();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Needs both this card's own flag and the shared lock, which the feedback coroutines clear
        // while they run.
        if (canDrag && mainScript.canMoveLetterPiece)
        {
            transform.position = eventData.position;
            transform.SetAsLastSibling();
            SetSizeInContainer();

            if (!firstTimeDrag)
            {
                firstTimeDrag = true;
                PlayLetterSound();
            }
        }
    }

    /// <summary>
    /// The loop does not stop at the first match, so if containers overlap, the last one in the
    /// list wins.
    /// </summary>
    void ReviewContainers(PointerEventData eventData)
    {
        foreach(RectTransform c in containersToFill){
            if(RectTransformUtility.RectangleContainsScreenPoint(c, eventData.position)){
                overContainer = true;
                containerToFill = c;
            }
        }
    }

    void SetSizeNormal()
    {
        Debug.Log("SetSizeNormal() " + mainScript.widthCardVowel + " " + mainScript.heightCardVowel);
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(mainScript.widthCardVowel, mainScript.heightCardVowel);
    }

    void SetSizeInContainer()
    {
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(mainScript.widthCardWorld, mainScript.heightCardWorld);
    }

    public void OnDrop(PointerEventData eventData)
    {
        if(mainScript.canMoveLetterPiece){
            UIViewsController.instance.HideHandHint();
            firstTimeDrag = false;

            if (correctOption)
            {
                ReviewContainers(eventData);

                // A correct letter dropped outside every container counts as a wrong answer and
                // goes back to its start.
                if(!overContainer){
                    transform.localPosition = originalPos;
                    SetSizeNormal();
                    StartCoroutine(RunWrongAnswer());
                    return;
                }

                Debug.Log("<challenge><drag> - In Target, with correct option.");
                UILetterPieceEmpty containerfilled = containerToFill.GetComponent<UILetterPieceEmpty>();

                //Particular case - Corregir letra - Español

                if(DataController.lang.ToString().ToUpper() == "ES"){
                    if (mainScript.currentOption.slug == "lion" && containerfilled.position == 2)
                    {
                        if (WelveLorInfo.ReviewLetterAcent(mainScript.currentOption.word[2]).ToString().ToUpper() == letter){
                                                SetLetter("ó");
                        }
                    }

                    if (mainScript.currentOption.slug == "lemon" && containerfilled.position == 3)
                    {
                        if (WelveLorInfo.ReviewLetterAcent(mainScript.currentOption.word[3]).ToString().ToUpper() == letter){
                            SetLetter("ó");
                        }
                    }

                    if (mainScript.currentOption.slug == "16" && containerfilled.position == 6)
                    {
                        if (WelveLorInfo.ReviewLetterAcent(mainScript.currentOption.word[6]).ToString().ToUpper() == letter){
                            SetLetter("é");
                        }
                    }
                }

                // Hiding the slot background leaves only the placed card visible.
                containerfilled.HideElements();
                // Copies the container's local position, so the card lands on it when both share a
                // parent.
                transform.localPosition = new Vector2(containerToFill.localPosition.x, containerToFill.localPosition.y);
                SetSizeInContainer();
                mainScript.piecesFilled++;
                StartCoroutine(RunCorrectAnswer());

            }
            else
            {
                // Both branches give the same wrong feedback; only the log differs.
                if (!RectTransformUtility.RectangleContainsScreenPoint(containerToFill, eventData.position))
                {
                    StartCoroutine(RunWrongAnswer());
                }
                else
                {
                    Debug.Log("<challenge><drag> - In Target, with wrong option.");
                    StartCoroutine(RunWrongAnswer());
                }
                transform.localPosition = originalPos;
                SetSizeNormal();
            }
        }
    }

    /// <summary>
    /// Locks card movement while the wrong effect plays and skips the wait if it has no clip. It
    /// then starts the try-again prompt and unlocks.
    /// </summary>
    IEnumerator RunWrongAnswer()
    {
        Debug.Log("<challenge> - RunWrongAnswer()");

        mainScript.canMoveLetterPiece = false;

        AudioClip audioClip = mainScript.wrongEffect.clip;
        mainScript.wrongEffect.Play();

        if(audioClip != null){
            yield return new WaitForSeconds(audioClip.length);
        }else{
            Debug.Log("<challenge> - NULL");
        }

        mainScript.PlayTryAgain();
        mainScript.canMoveLetterPiece = true;
    }

    /// <summary>
    /// With inCoroutine true, the clip is only stored in audioClip and not played.
    /// </summary>
    void PlayLetterSound(bool inCoroutine = false)
    {
        if (IsAConsonant(letter))
        {
            audioClip = GetAudioClipAlphabetPhonetic(letter.ToUpper());
        }
        else
        {
            audioClip = GetAudioClipTeacherLetter(letter.ToUpper());
        }

        if (!inCoroutine) {
            audioSource.clip = audioClip;
            audioSource.Play();
        }
    }

    /// <summary>
    /// The word is complete once piecesFilled reaches the number of target indices. For "lemon"
    /// with [1, 3], the first drop gives 1 &lt; 2 and spawns a copy; the second gives 2 and
    /// finishes.
    /// </summary>
    IEnumerator RunCorrectAnswer()
    {
        int countVowels = mainScript.currentOption.posVowels.Count;
        Debug.Log("<challenge><drag> - RunCorrectAnswer() " + mainScript.piecesFilled + " " + countVowels);

        mainScript.canMoveLetterPiece = false;
        audioClip= mainScript.correctEffect.clip;
        mainScript.correctEffect.Play();
        yield return new WaitForSeconds(audioClip.length);

        if(mainScript.piecesFilled >= countVowels){
            ChallengeController.instance.leverBar.IncreaseLevelBar();

            // The name clip comes from a different source for each location: the number,
            // experience or bundle audio.
            if(mainScript.currentOption.location == LOCATION_EXP.IN_APP_NUMBER){
                audioClip = GetAudioClipTeacherNumber(mainScript.currentOption.slug);
            }else if(mainScript.currentOption.location == LOCATION_EXP.IN_APP){
                audioClip = Experience.GetAudioClipTeacherExperience(mainScript.currentOption.slug.ToLower());
            }else if(mainScript.currentOption.location == LOCATION_EXP.IN_BUNDLE){
                audioClip = GetExperienceNameAudio(mainScript.currentOption.slug.ToLower());
            }

            if (audioClip != null)
            {
                audioSource.clip = audioClip;
                audioSource.Play();
                yield return new WaitForSeconds(audioClip.length);
            }

            mainScript.PlayAnimationCurrentOption();
            audioClip = ChallengeController.instance.GetAudioClipRandomCongratulation();
            audioSource.clip = audioClip;
            audioSource.Play();
            // Waits for the congratulation clip, then 1.5 extra seconds, before the challenge
            // continues.
            yield return new WaitForSeconds(audioClip.length);

            yield return new WaitForSeconds(1.5f);
            StartCoroutine(mainScript.Continue());
        }else{
            // For words needing more than one piece, a fresh copy of this letter is created at
            // this card's start position, so the same letter can fill another slot.
            if(countVowels>1){
                List<RectTransform> arrayContainer = new List<RectTransform>();

                // Each copy gets this card's containers minus the one just filled, so the list
                // shrinks along the chain: [A, B, C] filled at B gives [A, C].
                foreach(RectTransform c in containersToFill){
                    if(c != containerToFill){
                        arrayContainer.Add(c);
                    }
                }

                mainScript.CreateVowel(originalPos.x, originalPos.y, WelveLorInfo.ReviewLetterAcent(letter[0]).ToString().ToUpper(), arrayContainer);
            }
            // Only this branch unlocks; on completion the lock stays on while Continue runs.
            mainScript.canMoveLetterPiece = true;
        }
    }
}
