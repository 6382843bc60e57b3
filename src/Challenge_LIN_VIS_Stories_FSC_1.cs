/*
 * Runs a multiple-choice story quiz. Start sets up asset lookup locations, picks the Inspector
 * question set matching activitySlug and registers one level built from the question count.
 * SetLevel shows the question at index level.wins, and CreateOptionsUI builds hidden option tiles
 * that ShowOptions reveals one by one with their narration before input is enabled. OptionRight
 * advances the level bar, and ContinueCorrectOption then either loads the next question or
 * finishes the challenge. The serializable classes at the end hold the question data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Stories_FSC_1 : Challenge
{
    #region PROPERTIES
    /// <summary>
    /// There is only one level, so in ContinueCorrectOption the finish branch is taken whenever
    /// numLv is 0 or more.
    /// </summary>
    NorriRex.Level[] challengeLevels = new NorriRex.Level[1];
    #endregion

    #region LESSON

    /// <summary>
    /// It is static and public, so it is shared by all instances. Start's switch recognises three
    /// values; for any other, currentQuestions stays null and the Count read in Start fails with a
    /// NullReferenceException.
    /// </summary>
    public static string activitySlug = "LIN_VIS_Stories_FSC_1";
    [HideInInspector]
    public string UNAME_AC = "";

    #endregion

    #region OPTIONS SPRITES
    /// <summary>
    /// Option labels by position. Because nl indexes this array, a question can have at most four
    /// options.
    /// </summary>
    char[] letters = { 'A', 'B', 'C', 'D' };
    #endregion

    #region INSTRUCTIONS SOUNDS
    public QuestionsStorieFSC fsc56p3;
    public QuestionsStorieFSC fsc45p3;
    public QuestionsStorieFSC fsc45p9;
    QuestionsStorieFSC currentQuestions;
    /// <summary>
    /// Set to sounds[0] in Start. ShowOptions waits on sounds[0].clip's length, so question audio
    /// must play through this same source.
    /// </summary>
    AudioSource audioInstructions;

    [HideInInspector] public VFS vfs;
    [HideInInspector] public VFS soundsVfs;

    #endregion

    #region LEVEL
    NorriRex.Level level;
    /// <summary>
    /// It is static, so all instances share it. SetLevel resets it from the controller's current
    /// level each time.
    /// </summary>
    static int numLv;

    /// <summary>
    /// The number of questions in the chosen set, which is also the count given to the single
    /// level.
    /// </summary>
    int QUESTION_BY_LEVEL;
    #endregion

    #region OPTION QUESTIONS
    string folder;
    string pathFSC;
    float wOpt;
    float hOpt;
    /// <summary>
    /// The y position for the next option. DestroyOptions resets it to -hOpt, and it moves down by
    /// 1.07 option heights per option.
    /// </summary>
    float posOptY;
    GameObject prefabQption;
    int nl;
    List<GameObject> objOptions;
    #endregion

    #region MAIN

    void Start()
    {
        // AB
        vfs = new VFS();
        soundsVfs = new VFS();

        // When a bundle manager exists, lookups use bundle-relative locations. Otherwise they use
        // paths under AssetBundle/Challenges/<slug>/, the same root that SetUIElements uses for
        // its Resources prefab load.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/ES/");
            vfs.AddLocation("/");
            vfs.AddLocation("/texture/");

            soundsVfs.AddLocation("/ES/Sounds/");
            soundsVfs.AddLocation("/ES/");
            soundsVfs.AddLocation("/");


        }
        else
        {
            folder = "AssetBundle/Challenges/" + activitySlug + "/";
            vfs.AddLocation(folder);
            vfs.AddLocation(folder + DataController.lang + "/");

            soundsVfs.AddLocation(folder + "ES/Sounds/");
            soundsVfs.AddLocation(folder + "ES/Sounds/Instructions/");
        }

        switch (activitySlug)
        {
            case "LIN_VIS_Stories_FSC_1":
                pathFSC = "fsc56p3";
                currentQuestions = fsc56p3;
                UNAME_AC = "UAC_SFSC1";
                break;
            case "LIN_VIS_Stories_FSC_2":
                pathFSC = "fsc45p3";
                currentQuestions = fsc45p3;
                UNAME_AC = "UAC_SFSC2";
                break;
            case "LIN_VIS_Stories_FSC_3":
                pathFSC = "fsc45p9";
                currentQuestions = fsc45p9;
                UNAME_AC = "UAC_SFSC3";
                break;
        }

        Debug.Log("<challenge> activitySlug: " + activitySlug + " // " + pathFSC);

        audioInstructions = sounds[0];

        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        QUESTION_BY_LEVEL = currentQuestions.options.Count;
        Randomize(currentQuestions.options);

        // Config
        ChallengeController.instance.PlayTimer();
        // Canvas sizes must be measured first, because SetUIElements derives option width and
        // height from widthCanvas and heightCanvas.
        GetSizesCanvas(gameObject);
        SetUIElements();

        // HUD
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // GameCanvas After 3D Load
        challengeLevels[0] = new NorriRex.Level(1, QUESTION_BY_LEVEL);
        // The level info is handed to the level bar first, and SetLevel then reads it back from
        // leverBar.infoLevels[0].
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
        SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
    }

    void SetLevel(NorriRex.Level lv)
    {

        // level.wins doubles as the index of the question to show: with wins at 2, the third
        // question (index 2) is displayed.
        level = lv;
        numLv = ChallengeController.instance.currentLevel;
        Debug.LogWarning("<challenge> - SetLevel() " + numLv + " " + level.wins);
        CreateOptionsUI(currentQuestions.options[level.wins]);
    }

    void SetUIElements()
    {
        // Options span 85% of the canvas width, and 70% of the height is split into 3.2 option
        // heights. A canvas 1000 high gives options 218.75 high.
        wOpt = widthCanvas * 0.85f;
        hOpt = (heightCanvas * 0.7f) / 3.2f;

        // The prefab comes from the bundle manager when one exists, and otherwise from Resources
        // under the challenge folder.
        prefabQption = ABManager.GetInstance() ? ABManager.GetInstance().GetAsset<GameObject>("/prefabs/UIStorieOptionFSC") : Resources.Load("AssetBundle/Challenges/" + activitySlug + "/prefabs/UIStorieOptionFSC") as GameObject;
    }

    // UI
    void CreateOptionsUI(QuestionStorieFSC qs)
    {
        // This must run first, because it resets posOptY so the new options start again at the
        // top.
        DestroyOptions();

        objOptions = new List<GameObject>();
        nl = 0;
        // Shows the question text and plays Instructions/<idQuestion> through audioInstructions;
        // ShowOptions waits out the length of that clip.
        ProcessMessage(qs.textQuestion, "Instructions/" + qs.idQuestion);

        Randomize(qs.options);
        foreach (OptionStorieFSC o in qs.options)
        {
            GameObject go = Instantiate(prefabQption) as GameObject;
            SetParent(go, gameObject, false);
            objOptions.Add(go);

            RectTransform rt = go.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(wOpt, hOpt);
            // Each option sits 1.07 option heights below the one before. With hOpt 100 the options
            // land at -100, -207 and -314.
            rt.anchoredPosition = new Vector2(0, posOptY);


            UIStorieOptionFSC uiStorieOption = go.GetComponent<UIStorieOptionFSC>();
            uiStorieOption.mainscript = this;
            uiStorieOption.info = o;
            // The letter follows list position after Randomize. Image and narration share
            // nameImage: the sprite comes from textures/<pathFSC>/ and the clip from
            // Instructions/.
            uiStorieOption.SetInfo(letters[nl], o.textOption, vfs.Get<Sprite>("textures/" + pathFSC + "/" + o.nameImage));
            uiStorieOption.clip = soundsVfs.Get<AudioClip>("Instructions/" + o.nameImage);

            posOptY -= hOpt + (hOpt * 0.07f);
            nl++;
            go.SetActive(false);
        }

        StartCoroutine(ShowOptions());
    }

    /// <summary>
    /// Waits for the question audio plus 0.5 s. Then, for each option, it shows the option, plays
    /// its clip and waits that clip's length plus 0.5 s, or just 0.5 s when the option has no clip.
    /// </summary>
    IEnumerator ShowOptions()
    {
        // Wait for mensaje and sound to finish
        yield return new WaitForSeconds(sounds[0].clip.length + 0.5f);

        for (int i = 0; i < objOptions.Count; i++)
        {
            GameObject current = objOptions[i];
            current.SetActive(true);

            UIStorieOptionFSC uiStorieOption = current.GetComponent<UIStorieOptionFSC>();
            sounds[1].clip = uiStorieOption.clip;

            if (sounds[1].clip != null)
            {
                sounds[1].Play();
                yield return new WaitForSeconds(sounds[1].clip.length + 0.5f);
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }

            // Taps reach the options only after the last one has been shown and read. With no
            // options, the raycaster is not enabled here.
            if (i == objOptions.Count - 1) canvasRaycaster.enabled = true;
        }

    }

    void DestroyOptions()
    {
        posOptY = -hOpt;
        if (objOptions != null)
        {
            if (objOptions.Count > 0)
            {
                // Destroys from last to first. The list itself is not cleared, because
                // CreateOptionsUI replaces it right afterwards; on the first call the list is
                // still null.
                for (int i = objOptions.Count - 1; i >= 0; i--)
                {
                    Destroy(objOptions[i]);
                }
            }
        }
    }

    public void OptionRight()
    {
        // The level bar is advanced before the coroutine starts, so the win check one second later
        // runs after that advance.
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(ContinueCorrectOption());
    }

    public IEnumerator ContinueCorrectOption()
    {
        yield return new WaitForSeconds(1f);

        // On a win, numLv moves past the last index. With a single level the finish branch sets
        // finishChallenge, so the SetLevel call at the end is skipped.
        if (level.CheckIfWin())
        {
            if (numLv >= challengeLevels.Length - 1)
            {
                // Finish
                numLv++;
                Debug.Log("<challenge> - Finish last level: " + (numLv - 1) + " => " + numLv);
                ChallengeController.instance.finishChallenge = true;
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                // Next level
                numLv++;
                Debug.Log("<challenge> - Pass to new level: " + (numLv - 1) + " => " + numLv);
            }

            UIViewsController.instance.companionMsg.HideMessageNow();
            ChallengeController.instance.HideUICanvas();
            // The level-complete view stays up for timeShowLevelCompleted seconds before
            // FinishLevelCompleted runs with the incremented numLv.
            SetCameraElements3DInLevelCompleted(numLv, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), numLv);
        }

        // When the level was not won, numLv is unchanged, so the same entry is reloaded and its
        // current wins count picks the next question.
        if (!ChallengeController.instance.finishChallenge) SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);
    }


    #endregion

    #region PROCESS

    void ProcessMessage(string nameLine, string path)
    {
        UIViewsController.instance.companionMsg.SetLinesByLeght(nameLine);
        UIViewsController.instance.companionMsg.ShowMessage(0, false);
        // Replaces whatever audioInstructions was playing with the clip at path.
        audioInstructions.clip = soundsVfs.Get<AudioClip>(path);
        audioInstructions.Play();
    }
    #endregion

}


[System.Serializable]
public class QuestionsStorieFSC
{
    /// <summary>
    /// Each entry's position is the index that level.wins selects.
    /// </summary>
    public List<QuestionStorieFSC> options;
    public string ac;
}

[System.Serializable]
public class QuestionStorieFSC
{
    public string textQuestion;
    public string idQuestion;
    /// <summary>
    /// Passed to Randomize before letters are assigned, so each letter follows the list order after
    /// that call.
    /// </summary>
    public List<OptionStorieFSC> options;
}

[System.Serializable]
public class OptionStorieFSC
{
    public string textOption;
    public string nameImage;
    public bool correct;
}
