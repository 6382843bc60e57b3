/*
 * Runs a game where the player builds an emotion's face by dragging its matching top and bottom
 * halves onto two slots. Start loads half-face prefabs and clips through two VFS instances, builds
 * a nine-face play order and plays the intro, which calls SetNewOption. Each round, StartGame
 * clears the previous face, and PlayNewOptionSound speaks the prompt before CreateButtons fills a
 * button group with halves. Drops go to CorrectAnswer or WrongAnswer. After both halves land, the
 * face animates and the next button appears; its click starts the next round. The fields level,
 * currentFacePartsDropped and indexOpt carry progress between these coroutines.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;
using NorriRex;

public class Challenge_INTRA_VIS_1_Creation_Emotions : Challenge
{
    /// <summary>
    /// The ToString names of these values are the card ids passed to SetOptionInCard;
    /// PrepareOptionsToPlay pairs each one with one emotion.
    /// </summary>
    public enum cards { UAC_CMEGF, UAC_CMEGT, UAC_CMEGTE, UAC_CMEGS, UAC_CMEGI, UAC_CMEGA }

    // Game Settings
    public bool debug = false;
    public float debugTime = 1f;

    /// <summary>
    /// The play order for the whole challenge: all six emotions once, then extras up to
    /// totalFacesToCreate (9). SetNewOption reads it in order through indexOpt.
    /// </summary>
    private List<FaceExpressionUI> optionsToPlay = new List<FaceExpressionUI>();
#pragma warning disable 414
    /// <summary>
    /// Index into buttonsByLevel, read by the switch in CreateButtons. AnimateCorrectAnswer raises
    /// it after every timesToRepeatLevels completed faces, so faces 1–3 use level 0, faces 4–6
    /// level 1 and faces 7–9 level 2.
    /// </summary>
    private int level = 0;
    /// <summary>
    /// Buttons shown per level. Two of them always carry the current emotion's halves, so level 0
    /// gives 3 - 2 = 1 distractor, level 1 gives two and level 2 gives four.
    /// </summary>
    private int[] buttonsByLevel = { 3, 4, 6 };
    /// <summary>
    /// Faces to complete before level rises. Multiplied by buttonsByLevel.Length it also sets
    /// totalFacesToCreate (3 * 3 = 9).
    /// </summary>
    private int timesToRepeatLevels = 3;
#pragma warning restore 414
    // World UI
    [Header("World UI")]
    public Button nextButton;
    public FadingUI nextButtonFading;
    public FadingUI dialogueCloud;
    public Text dialogueCloudText;
    public FadingUI checkmark;

    // UI Elements
    public FadingUI faceToCreateTop;
    public FadingUI faceToCreateBottom;
    public FadingUI facePartsSeparator;

    /// <summary>
    /// SetFaceExpressionAnimation destroys and re-adds this object's Animator; CleanFaceCreator
    /// sends it the "clean" trigger.
    /// </summary>
    public GameObject faceAnimator;
    /// <summary>
    /// The inspector value acts as a fallback; Start replaces it only when the VFS load returns a
    /// controller.
    /// </summary>
    public RuntimeAnimatorController faceAnimatorController;

    // Face Expressions
    [Header("Face Expressions")]
    private GameObject happyFaceTop;
    private GameObject happyFaceBottom;

    private GameObject sadFaceTop;
    private GameObject sadFaceBottom;

    private GameObject angryFaceTop;
    private GameObject angryFaceBottom;

    private GameObject surprisedFaceTop;
    private GameObject surprisedFaceBottom;

    private GameObject disgustedFaceTop;
    private GameObject disgustedFaceBottom;

    private GameObject fearFaceTop;
    private GameObject fearFaceBottom;

    /// <summary>
    /// All six emotions. PrepareOptionsToPlay shuffles this list, and CreateButtons draws
    /// distractors from it.
    /// </summary>
    private List<FaceExpressionUI> allOptions;

    private FaceExpressionUI currentOption;
    /// <summary>
    /// Faces completed at the current level; reset to 0 when it reaches timesToRepeatLevels.
    /// </summary>
    private int currentLevelRepeats;

    // Parameters to control the challenge
    private int totalFacesToCreate;
    /// <summary>
    /// Correct halves placed for the current face, from 0 to 2. Reaching 2 completes the face in
    /// AnimateCorrectAnswer.
    /// </summary>
    private int currentFacePartsDropped = 0;

    // Buttons to Create Emotions
    public GameObject threeButtonsValues;
    public GameObject fourButtonsValues;
    public GameObject sixButtonsValues;

    private Level[] challengeLevels;
    private Level lvl;
    /// <summary>
    /// vfs loads the prefabs and the animator controller; soundsVfs loads the spoken clips.
    /// </summary>
    private VFS vfs;
    private VFS soundsVfs;

    /// <summary>
    /// The two halves reparented into the slots for the current face; CleanFaceCreator fades and
    /// destroys them next round.
    /// </summary>
    private List<GameObject> currentFaceParts = new List<GameObject>();
    /// <summary>
    /// Half-face copies placed on the buttons this round; CleanFaceCreator destroys them before new
    /// ones are made.
    /// </summary>
    private List<GameObject> complementingButtons = new List<GameObject>();

    /// <summary>
    /// Index into challengeLevels. It is separate from level, which picks the button count.
    /// </summary>
    private int currentLevel = 0;
    private int indexOpt = 0;

    /// <summary>
    /// The order matters here. Prefabs must be loaded before PrepareOptionsToPlay stores them in
    /// FaceExpressionUI, and lvl must be set before PlayIntro reaches SetNewOption.
    /// </summary>
    private void Start()
    {
        GetSizesCanvas(gameObject);

        vfs = new VFS();
        soundsVfs = new VFS();
        // With ABManager present, both VFS use asset-bundle paths under the upper-cased language
        // code plus a root path. Otherwise they use this challenge's local AssetBundle folders,
        // and sounds also fall back to the shared companion emotions folder.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_1_Creation_Emotions/");
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_1_Creation_Emotions/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_1_Creation_Emotions/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_1_Creation_Emotions/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Emotions/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        Challenge.complexity = Challenge.TypeComplexity.Low;

        // Assign Prefabs
        happyFaceTop = vfs.Get<GameObject>(@"prefabs/Happy Top");
        happyFaceBottom = vfs.Get<GameObject>("prefabs/Happy Bottom");

        sadFaceTop = vfs.Get<GameObject>("prefabs/Sad Top");
        sadFaceBottom = vfs.Get<GameObject>("prefabs/Sad Bottom");

        fearFaceTop = vfs.Get<GameObject>("prefabs/Fear Top");
        fearFaceBottom = vfs.Get<GameObject>("prefabs/Fear Bottom");

        angryFaceTop = vfs.Get<GameObject>("prefabs/Angry Top");
        angryFaceBottom = vfs.Get<GameObject>("prefabs/Angry Bottom");

        disgustedFaceTop = vfs.Get<GameObject>("prefabs/Disgusted Top");
        disgustedFaceBottom = vfs.Get<GameObject>("prefabs/Disgusted Bottom");

        surprisedFaceTop = vfs.Get<GameObject>("prefabs/Surprised Top");
        surprisedFaceBottom = vfs.Get<GameObject>("prefabs/Surprised Bottom");

        RuntimeAnimatorController faceAnimator = vfs.Get<RuntimeAnimatorController>("animations/Emotions Face Segments");
        if (faceAnimator != null) faceAnimatorController = faceAnimator;

        PrepareOptionsToPlay();
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        // Only one Level is defined. The first time lvl.CheckIfWin is true in SetNewOption,
        // currentLevel becomes 1, reaches challengeLevels.Length and sets finishChallenge.
        challengeLevels = new Level[1]
       {
            new Level(1,8),
       };
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        lvl = challengeLevels[0];

        StartCoroutine(PlayIntro());

        // The next button starts the following round and hides itself. AnimateCorrectAnswer fades
        // it in only after a face is complete.
        nextButton.onClick.AddListener(() =>
        {
            StartCoroutine(SetNewOption());
            nextButtonFading.FadeOutGroup();
        });

        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/Insert-Quarter");
        aEnv.loop = true;
        aEnv.Play();
    }

    /// <summary>
    /// Builds allOptions and optionsToPlay. The play order keeps every emotion once before any
    /// repeat, and avoids the same emotion twice in a row where the two parts meet.
    /// </summary>
    public void PrepareOptionsToPlay()
    {
        Debug.Log("<challenge> - PrepareOptionToDisplay()");

        allOptions = new List<FaceExpressionUI>()
        {
            new FaceExpressionUI(FaceExpression.HAPPY, happyFaceTop, happyFaceBottom,cards.UAC_CMEGF.ToString()),
            new FaceExpressionUI(FaceExpression.DISGUSTED, disgustedFaceTop, disgustedFaceBottom,cards.UAC_CMEGA.ToString()),
            new FaceExpressionUI(FaceExpression.SAD, sadFaceTop, sadFaceBottom,cards.UAC_CMEGT.ToString()),
            new FaceExpressionUI(FaceExpression.SURPRISED, surprisedFaceTop, surprisedFaceBottom,cards.UAC_CMEGS.ToString()),
            new FaceExpressionUI(FaceExpression.FEAR, fearFaceTop, fearFaceBottom,cards.UAC_CMEGTE.ToString()),
            new FaceExpressionUI(FaceExpression.ANGRY, angryFaceTop, angryFaceBottom,cards.UAC_CMEGI.ToString())
        };

        totalFacesToCreate = buttonsByLevel.Length * timesToRepeatLevels;

        ChallengeController.instance.ShuffleList<FaceExpressionUI>(allOptions);
        // Taking the full count copies the shuffled list, so the second shuffle of allOptions
        // below leaves optionsToPlay's order intact.
        optionsToPlay = allOptions.Take(allOptions.Count).ToList();
        Debug.Log("<challenge> - options to play take: " + optionsToPlay.Count);

        ChallengeController.instance.ShuffleList<FaceExpressionUI>(allOptions);

        // Example: 9 - 6 = 3 extras are taken from the front of the reshuffled allOptions. If
        // optionsToPlay's last emotion equals allOptions[0], the extras start at index 1, so at
        // most index 3 of the six is read.
        int diff = totalFacesToCreate - optionsToPlay.Count;
        int optionIndex = 0;
        if (optionsToPlay[optionsToPlay.Count - 1].faceID.Equals(allOptions[0].faceID)) optionIndex = 1;

        for (int i = 0; i < diff; i++)
        {
            optionsToPlay.Add(allOptions[optionIndex++]);
        }
    }

    /// <summary>
    /// Runs between faces. When the level's win check passes, it shows the level-completed view and
    /// may end the challenge. Unless the challenge has finished, it then takes the next option and
    /// starts its round.
    /// </summary>
    private IEnumerator SetNewOption()
    {
        Debug.Log("<challenge> - Setting new option");

        if (lvl.CheckIfWin())
        {
            yield return new WaitForSeconds(1f);
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }
            {
                ChallengeController.instance.HideUICanvas();
                SetCameraElements3DInLevelCompleted(currentLevel, gameObject.GetComponent<Canvas>());
                yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
                FinishLevelCompleted(gameObject.GetComponent<Canvas>(), currentLevel);
            }
        }
        
        // Checked after the win block so that no round starts once finishChallenge is set.
        if (!ChallengeController.instance.finishChallenge)
        {
            currentOption = optionsToPlay[indexOpt];
            indexOpt++;
            StartGame();
        }

    }

    /// <summary>
    /// Waits for the intro clip plus one second before the first round, so the prompt does not
    /// overlap it.
    /// </summary>
    private IEnumerator PlayIntro()
    {
        yield return new WaitForSeconds(.5f);
        AudioClip introClip = soundsVfs.Get<AudioClip>("instructions/companion_help_me_create_funny_faces");
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_help_me_create_funny_faces"));
        UIViewsController.instance.companionMsg.ShowMessage(introClip.length);
        aEnv.PlayOneShot(introClip);
        yield return new WaitForSeconds(introClip.length + 1);
        StartCoroutine(SetNewOption());
    }

    /// <summary>
    /// The name clip and the cloud text are looked up by the lower-cased FaceExpression name.
    /// Buttons appear only after the instruction clip's length has passed, so nothing can be
    /// dragged during it.
    /// </summary>
    private IEnumerator PlayNewOptionSound()
    {
        AudioClip introClip = soundsVfs.Get<AudioClip>("instructions/companion_help_me_create_a_face");
        string faceExpressionName = DataController.instance.GetTextNameCharacter(currentOption.faceID.ToString().ToLower());
        AudioClip expressionNameClip = soundsVfs.Get<AudioClip>(currentOption.faceID.ToString().ToLower());
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_help_me_create_a_face") + ".");
        UIViewsController.instance.companionMsg.ShowMessage(introClip.length);
        aEnv.PlayOneShot(introClip);
        yield return new WaitForSeconds(introClip.length);
        aEnv.PlayOneShot(expressionNameClip);
        ShowDialogueCloudText(faceExpressionName);
        CreateButtons();
    }

    public void PlayCongratsSound()
    {
        aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation());
    }

    private void ShowNextButton()
    {
        nextButtonFading.FadeInGroup();
    }

    /// <summary>
    /// Records the drop and restarts the animation coroutine. Stopping a running one keeps the
    /// count right, because AnimateCorrectAnswer increments currentFacePartsDropped before its
    /// first yield.
    /// </summary>
    private void CorrectAnswer(DragUI droppedFacePart)
    {
        Debug.Log("<challenge> = CORRECT: " + currentOption.acchievementId + " - " + currentOption.faceID.ToString());
        ChallengeController.instance.SetOptionInCard(currentOption.faceID.ToString(), true, currentOption.acchievementId);
        if (animatingCorrect != null) StopCoroutine(animatingCorrect);
        animatingCorrect = AnimateCorrectAnswer(droppedFacePart);
        StartCoroutine(animatingCorrect);
    }
#pragma warning disable 414

    /// <summary>
    /// Returns the achievement id of the option whose lower-cased FaceExpression name equals id, or
    /// null when none matches.
    /// </summary>
    string GetAC(string id)
    {
        foreach (FaceExpressionUI option in allOptions)
        {
            if (id == option.faceID.ToString().ToLower())
                return option.acchievementId;
        }
        return null;
    }
#pragma warning restore 414
    IEnumerator animatingCorrect;
    /// <summary>
    /// On each correct drop, plays the success sound, moves the half into its slot and fades that
    /// slot's placeholder. On the second half, it also shows the checkmark, advances the level bar,
    /// animates the face and plays a "ws_" clip. After the congratulation, it hides the buttons,
    /// shows the next button and counts the face toward level.
    /// </summary>
    private IEnumerator AnimateCorrectAnswer(DragUI droppedFacePart)
    {
        aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
        if (currentOption.faceID == FaceExpression.ANGRY)
        {
            // Angry halves get their ProceduralImageResponsiveBorder components enabled when
            // placed.
            ProceduralImageResponsiveBorder[] facePart = droppedFacePart.GetComponentsInChildren<ProceduralImageResponsiveBorder>();
            for (int i = 0; i < facePart.Length; i++)
            {
                facePart[i].enabled = true;
            }
        }

        StartCoroutine(AdjustDroppedFacePart(droppedFacePart));

        if (droppedFacePart.gameObjectName.Equals(faceToCreateTop.name))
        {
            faceToCreateTop.FadeOut();
            Debug.Log("<challenge> - Fading Out Face Top Part");
        }
        else
        {
            faceToCreateBottom.FadeOut();
            Debug.Log("<challenge> - Fading Out Face Bottom Part");
        }

        currentFacePartsDropped++;

        if (currentFacePartsDropped == 2)
        {
            ShowDialogueCloudCheckmark();
            facePartsSeparator.FadeOutGroup();
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            StartCoroutine(SetFaceExpressionAnimation());
            yield return new WaitForSeconds(1f);
            AudioClip wellDone = soundsVfs.Get<AudioClip>("ws_" + currentOption.faceID.ToString().ToLower());
            aEnv.PlayOneShot(wellDone);
            // Waiting wellDone.length + 1 keeps the congratulation sound from overlapping the
            // clip.
            yield return new WaitForSeconds(wellDone.length + 1);
        }

        yield return new WaitForSeconds(1f);
        PlayCongratsSound();

        yield return new WaitForSeconds(1f);
        // Checked again after the waits. For the first half the count is 1, so the routine ends
        // after the congratulation.
        if (currentFacePartsDropped == 2)
        {
            currentFacePartsDropped = 0;
            StartCoroutine(DisableButtons());
            yield return new WaitForSeconds(1f);
            ShowNextButton();
            HideDialogueCloud();
            currentLevelRepeats++;
            if (currentLevelRepeats == timesToRepeatLevels)
            {
                // Example: after the third face at level 0, level becomes 1, and the next
                // CreateButtons uses the four-button group.
                level = (level + 1);
                currentLevelRepeats = 0;
            }
        }
    }

    private void WrongAnswer(DragUI droppedFacePart)
    {
        Debug.Log("<challenge> = WRONG: " + currentOption.acchievementId + " - " + currentOption.faceID.ToString());
        ChallengeController.instance.SetOptionInCard(currentOption.faceID.ToString(), false, currentOption.acchievementId);
        StartCoroutine(AnimateWrongAnswer());
    }

    private IEnumerator AnimateWrongAnswer()
    {
        aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
        yield return null;
    }

    private void StartGame()
    {
        StartCoroutine(CleanFaceCreator());
        StartCoroutine(PlayNewOptionSound());
    }

    /// <summary>
    /// Builds the round's choices: distractors drawn from the other five emotions, plus two copies
    /// of the current option, one for each half.
    /// </summary>
    private void CreateButtons()
    {
        List<FaceExpressionUI> remainingOptions = new List<FaceExpressionUI>();
        // Works on a copy, so the removal and the shuffles leave allOptions intact.
        remainingOptions = allOptions.ToArray().ToList();

        // FaceExpressionUI does not override Equals, so Remove and the Equals check below match by
        // reference against the shared instance.
        remainingOptions.Remove(currentOption);

        ChallengeController.instance.ShuffleList<FaceExpressionUI>(remainingOptions);

        // Any level outside 0–2 keeps the six-button group and all five distractors.
        GameObject buttons = sixButtonsValues;

        switch (level)
        {
            case 0:
                buttons = threeButtonsValues;
                remainingOptions = remainingOptions.Take(buttonsByLevel[0] - 2).ToList();
                break;
            case 1:
                buttons = fourButtonsValues;
                remainingOptions = remainingOptions.Take(buttonsByLevel[1] - 2).ToList();
                break;
            case 2:
                remainingOptions = remainingOptions.Take(buttonsByLevel[2] - 2).ToList();
                break;
        }

        // Example: at level 0, 1 distractor + 2 copies = 3 entries for the three-button group.
        remainingOptions.Add(currentOption);
        remainingOptions.Add(currentOption);

        ChallengeController.instance.ShuffleList<FaceExpressionUI>(remainingOptions);

        buttons.SetActive(true);
        buttons.GetComponent<FadingUI>().FadeInGroup();

        DragUI[] buttonOptions = buttons.GetComponentsInChildren<DragUI>();
        // sides maps the two copies of the current option to top (0) or bottom (1) in the order
        // left by DisorderOptions. sideIndex advances only on those copies, so it reads sides[0]
        // and sides[1].
        int[] sides = { 0, 1 };
        int sideIndex = 0;

        ChallengeController.instance.DisorderOptions(sides);

        // Every DragUI child needs an entry at the same index in remainingOptions.
        for (int i = 0; i < buttonOptions.Length; i++)
        {
            buttonOptions[i].actionDroppedOnTarget = (DragUI dragUI) =>
            {
                CorrectAnswer(dragUI);
            };

            buttonOptions[i].actionDroppedOnWrongTarget = (DragUI dragUI) =>
            {
                WrongAnswer(dragUI);
            };

            GameObject faceObject;
            // The current emotion's copies target a slot name. Distractors get their emotion name
            // and a random half.
            if (remainingOptions[i].Equals(currentOption))
            {
                faceObject = sides[sideIndex] == 0 ? remainingOptions[i].faceTopGameObject : remainingOptions[i].faceBottomGameObject;
                buttonOptions[i].gameObjectName = sides[sideIndex++] == 0 ? faceToCreateTop.name : faceToCreateBottom.name;
            }
            else
            {
                faceObject = UnityEngine.Random.Range(0, 2) == 0 ? remainingOptions[i].faceTopGameObject : remainingOptions[i].faceBottomGameObject;
                buttonOptions[i].gameObjectName = remainingOptions[i].faceID.ToString();
            }

            // The prefab copy is stretched to fill its button and recorded so that
            // CleanFaceCreator can destroy it.
            GameObject v = Instantiate(faceObject, buttonOptions[i].transform) as GameObject;

            RectTransform rect = v.GetComponent<RectTransform>();
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.offsetMin = rect.offsetMax = Vector2.zero;
            buttonOptions[i].ResetPosition();
            v.SetActive(true);
            complementingButtons.Add(v);
        }
    }

    /// <summary>
    /// Fades out whichever groups are active, then after 1 s deactivates all three, so the next
    /// CreateButtons starts with every group hidden.
    /// </summary>
    private IEnumerator DisableButtons()
    {
        if (threeButtonsValues.activeSelf) threeButtonsValues.GetComponent<FadingUI>().FadeOutGroup();
        if (fourButtonsValues.activeSelf) fourButtonsValues.GetComponent<FadingUI>().FadeOutGroup();
        if (sixButtonsValues.activeSelf) sixButtonsValues.GetComponent<FadingUI>().FadeOutGroup();
        yield return new WaitForSeconds(1f);
        threeButtonsValues.SetActive(false);
        fourButtonsValues.SetActive(false);
        sixButtonsValues.SetActive(false);
    }

    /// <summary>
    /// Capitalizes the first character, so text must be non-empty. AlphaZero hides the checkmark
    /// left from the previous face.
    /// </summary>
    private void ShowDialogueCloudText(string text)
    {
        dialogueCloud.FadeInGroup();
        char[] charArray = text.ToCharArray();
        charArray[0] = char.ToUpper(charArray[0]);
        dialogueCloudText.text = new string(charArray);
        checkmark.AlphaZero();
        dialogueCloudText.GetComponent<FadingUI>().FadeInGroup();
    }

    /// <summary>
    /// Swaps the name text for the checkmark inside the same cloud.
    /// </summary>
    private void ShowDialogueCloudCheckmark()
    {
        dialogueCloud.FadeInGroup();
        checkmark.FadeIn();
        dialogueCloudText.GetComponent<FadingUI>().FadeOutGroup();
    }

    private void HideDialogueCloud()
    {
        dialogueCloud.FadeOutGroup();
    }

    /// <summary>
    /// Moves the dropped half's ProceduralImage transform into the matching slot, then eases its
    /// offsets to zero over 0.125 s so it fills the slot. At 60 fps each frame adds about 0.0167 /
    /// 0.125 ≈ 0.13, so the move takes about 8 frames; Vector2.Lerp clamps the last step past 1.
    /// </summary>
    private IEnumerator AdjustDroppedFacePart(DragUI droppedFacePart)
    {
        RectTransform droppedFacePartTransform = droppedFacePart.GetComponentInChildren<ProceduralImage>().rectTransform;
        droppedFacePartTransform.SetParent(droppedFacePart.gameObjectName.Equals(faceToCreateTop.name) ? faceToCreateTop.transform : faceToCreateBottom.transform);

        // Tracked so that CleanFaceCreator removes it next round.
        currentFaceParts.Add(droppedFacePartTransform.gameObject);

        const float duration = 0.125f;
        float interpolator = 0f;
        droppedFacePartTransform.anchorMin = Vector2.zero;
        droppedFacePartTransform.anchorMax = Vector2.one;
        Vector2 startingMin = droppedFacePartTransform.offsetMin;
        Vector2 startingMax = droppedFacePartTransform.offsetMax;

        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / duration;
            // Adjusting offsets
            droppedFacePartTransform.offsetMin = Vector2.Lerp(startingMin, Vector2.zero, interpolator);
            droppedFacePartTransform.offsetMax = Vector2.Lerp(startingMax, Vector2.zero, interpolator);
            yield return null;
        }

        // Adjusting scale
        droppedFacePartTransform.localScale = Vector3.one;
    }

    /// <summary>
    /// Restores the empty slots and destroys the previous round's button halves. Placed halves
    /// exist only after a completed face, so the first round skips the fade-and-destroy step.
    /// </summary>
    private IEnumerator CleanFaceCreator()
    {
        faceToCreateTop.FadeIn();
        faceToCreateBottom.FadeIn();
        facePartsSeparator.FadeInGroup();

        // Destroy complementing parts on buttons
        for (int i = 0; i < complementingButtons.Count; i++)
        {
            Destroy(complementingButtons[i]);
        }

        complementingButtons.Clear();

        // Destroy current face parts on face creator
        if (currentFaceParts.Count >= 2)
        {
            // Fades both placed halves for 1 s, destroys them, then resets the face animation with
            // "clean".
            currentFaceParts[0].GetComponent<FadingUI>().FadeOutGroup();
            currentFaceParts[1].GetComponent<FadingUI>().FadeOutGroup();

            yield return new WaitForSeconds(1f);

            Destroy(currentFaceParts[0]);
            Destroy(currentFaceParts[1]);
            currentFaceParts.Clear();

            faceAnimator.GetComponent<Animator>().SetTrigger("clean");
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the yield lets the old Animator go before a
    /// new one is added. The new Animator then fires the trigger named after the lower-cased
    /// emotion.
    /// </summary>
    private IEnumerator SetFaceExpressionAnimation()
    {
        yield return new WaitForSeconds(1f);

        Animator previousAnimator = faceAnimator.GetComponent<Animator>();
        if (previousAnimator != null) Destroy(previousAnimator);

        yield return null;

        Animator newAnimator = faceAnimator.AddComponent<Animator>();
        newAnimator.runtimeAnimatorController = faceAnimatorController;
        newAnimator.SetTrigger(currentOption.faceID.ToString().ToLower());
    }
}

/// <summary>
/// Pairs one emotion with its top and bottom half prefabs and the card id string reported through
/// SetOptionInCard.
/// </summary>
public class FaceExpressionUI
{
    public FaceExpression faceID;
    public string acchievementId;
    public GameObject faceTopGameObject;
    public GameObject faceBottomGameObject;

    public FaceExpressionUI(FaceExpression faceID, GameObject faceTopGameObject, GameObject faceBottomGameObject, string acchievementId)
    {
        this.faceID = faceID;
        this.faceTopGameObject = faceTopGameObject;
        this.faceBottomGameObject = faceBottomGameObject;
        this.acchievementId = acchievementId;
    }
}
