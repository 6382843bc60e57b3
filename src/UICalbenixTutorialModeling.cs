/*
 * Runs the tutorial for the selected clay model in three stages. The start screen lays out the
 * model and one clay stick per required colour, then plays a timed sequence. The start button
 * triggers the transition, which animates the scene, loads the video asset bundle and shows a
 * progress bar. The video screen follows once the video controller reports ready. Every stage
 * begins with StopAllCoroutines, so a later stage cancels whatever timed sequence is still
 * running. Update drives the progress slider from the showSliderProgress and loadAsyncProgress
 * fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Vuforia;
using UnityEngine.Networking;

public class UICalbenixTutorialModeling : MonoBehaviour {

    #region variables
    public CanvasGroup canvasGroup;
    public Challenge_KIN_VIS_Modeling_Clay_1 mainScript;

    public VideoTutorialController m_videoTutorialController;
    public GameObject object3D;
    UICalbenixItemObject3DInfo calbenixInfo;

    /// <summary>
    /// Letters for the animated title, filled in Start; AnimateArtelina enlarges one entry at a
    /// time.
    /// </summary>
    List<string> artelina = new List<string>();

    [Header("Screens")]
    public GameObject screenStart;
    public CanvasGroup screenTutorial;

    [Header("Screen Start")]
    public Transform container3d;
    public Transform containerClaySticks;
    public Text uiTextYouWillNeed;
    public Text uiLoadingBarText;
    public Button btnStart;
    Vector3 initialClaysContainerPosition;
    Vector3 initialExperiencePosition;
    /// <summary>
    /// Set by the transition while the bundle loads; Update shows the slider only while this is
    /// true and resets pg when it hides the slider.
    /// </summary>
    bool showSliderProgress;
    #endregion

    #region Components UI

    #region Screen Transition
    [Header("Screen Transition")]
    public Slider sliderProgress;
    public Text uiSliderProgressStatus;
    public Text uiTextYouSelected;
    public Text uiStartExperienceName;
    public Text uiTextArtelina;

    /// <summary>
    /// Percentage shown on the slider, 0 to 100; Update rounds it or caps it at 50 depending on the
    /// source.
    /// </summary>
    float pg = 0f;
    /// <summary>
    /// Makes the fake progress step at most once in each two-second window of Time.time.
    /// </summary>
    bool fakePgAdded;
    /// <summary>
    /// Written by FirstToSecondTransition as half the bundle's progress, so downloading fills 0 to
    /// 50; zero switches Update to fake progress.
    /// </summary>
    public float loadAsyncProgress = 0f;
    public GameObject abManagerEditorTest;
    #endregion

    #endregion

    private void Awake() {
        // The start button is the only caller shown for ShowTransitionScreen.
        btnStart.onClick.AddListener(ShowTransitionScreen);
    }

    void Start() {
        // Saved once so ShowStartScreen can restore both containers after a transition has tweened
        // them.
        initialClaysContainerPosition = containerClaySticks.position;
        initialExperiencePosition = container3d.position;

        artelina.Add("<color=#e8454a>A</color>");
        artelina.Add("<color=#50a3da>R</color>");
        artelina.Add("<color=#e42b88>T</color>");
        artelina.Add("<color=#f6a900>E</color>");
        artelina.Add("<color=#874996>L</color>");
        artelina.Add("<color=#b9cd00>I</color>");
        artelina.Add("<color=#e8454a>N</color>");
        artelina.Add("<color=#50a3da>A</color>");
    }

    #region loading

    void Update() {
        if (showSliderProgress) {
            if (!sliderProgress.gameObject.activeInHierarchy) { sliderProgress.gameObject.SetActive(true); }
            if (loadAsyncProgress == 0f) {
                // While no real progress exists, Update creeps the bar forward.
                // RoundToInt(Time.time % 2) is 0 for the first half second of each two-second
                // window, when 2 to 5 is added (Random.Range with ints excludes the max). For
                // example, 48 + 5 = 53 is capped to 50.
                if (Mathf.RoundToInt(Time.time % 2) == 0) {
                    if (!fakePgAdded) {
                        pg += UnityEngine.Random.Range(2, 6);
                        fakePgAdded = true;
                        pg = pg > 50f ? 50f : pg;
                    }
                } else {
                    fakePgAdded = false;
                }
            } else {
                // Real progress replaces the fake value outright, so the bar can move back if the
                // fake value was higher.
                pg = Mathf.RoundToInt(loadAsyncProgress);
            }
            sliderProgress.value = pg;

            uiSliderProgressStatus.text = sliderProgress.value + "%";
        } else {
            if (sliderProgress.gameObject.activeInHierarchy) {
                sliderProgress.gameObject.SetActive(false);
                pg = 0;
            }
        }
    }
    #endregion

    #region DISPLAY TUTORIAL VIEW
    public void DisplayTutorialView() {
        // Hides any slider left over from an earlier run before the start sequence begins.
        showSliderProgress = false;
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
        StartCoroutine(ShowStartScreen());
    }
    #endregion

    #region HIDE TUTORIAL VIEW
    public void HideTutorialView() {
        // Stops the start sequence, the loading loop and the letter animation, so none of them
        // touch the view after it closes.
        StopAllCoroutines();
        mainScript.HideLevelBar();
        // Removes the instantiated model; ShowStartScreen creates a new one each time.
        foreach (Transform child in container3d) {
            Destroy(child.gameObject);
        }
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
        containerClaySticks.gameObject.SetActive(false);
        showSliderProgress = false;
    }
    #endregion

    #region SHOW START SCREEN

    /// <summary>
    /// Sizes are derived from mainScript.blockSize. With blockSize 200, the start button is 260
    /// square with a 130 icon and the title font is 80. The coroutine then resets the layout,
    /// builds the model and sticks, and plays the narration sequence.
    /// </summary>
    IEnumerator ShowStartScreen() {
        containerClaySticks.gameObject.SetActive(true);

        float bsButtonWH = mainScript.blockSize * 1.3f;
        btnStart.GetComponent<RectTransform>().sizeDelta = new Vector2(bsButtonWH, bsButtonWH);
        btnStart.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(bsButtonWH / 2, bsButtonWH / 2);
        uiTextArtelina.fontSize = Mathf.RoundToInt(mainScript.blockSize / 2.5f);
        uiTextYouWillNeed.fontSize = Mathf.RoundToInt(mainScript.blockSize / 4.5f);
        uiLoadingBarText.fontSize = Mathf.RoundToInt(mainScript.blockSize / 6f);
        uiTextYouSelected.fontSize = Mathf.RoundToInt(mainScript.blockSize / 4f);
        uiStartExperienceName.fontSize = Mathf.RoundToInt(mainScript.blockSize / 2.3f);

        // Tablets get a slightly smaller video panel: 3.85 blocks per side instead of 4.15.
        if (WelveLorInfo.IsTablet()) {
            m_videoTutorialController.GetComponent<RectTransform>().sizeDelta = new Vector2(mainScript.blockSize * 3.85f, mainScript.blockSize * 3.85f);
        } else {
            m_videoTutorialController.GetComponent<RectTransform>().sizeDelta = new Vector2(mainScript.blockSize * 4.15f, mainScript.blockSize * 4.15f);
        }

        RectTransform rectPrev = m_videoTutorialController.btnPrev.GetComponent<RectTransform>();
        RectTransform rectNext = m_videoTutorialController.btnNext.GetComponent<RectTransform>();
        RectTransform rectAgain = m_videoTutorialController.btnAgain.GetComponent<RectTransform>();

        float fBSctrlBtn = mainScript.blockSize / 2f;
        rectPrev.sizeDelta = new Vector2(fBSctrlBtn, fBSctrlBtn);
        rectNext.sizeDelta = new Vector2(fBSctrlBtn, fBSctrlBtn);
        rectAgain.sizeDelta = new Vector2(fBSctrlBtn * 1.5f, fBSctrlBtn * 1.5f);
        // Pushes the prev and next buttons a quarter of their size outward, left and right.
        rectPrev.anchoredPosition = new Vector3(- fBSctrlBtn / 4f, 0);
        rectNext.anchoredPosition = new Vector3(fBSctrlBtn / 4f, 0);
        // Overrides the 1.5× size given to btnAgain a few lines above, leaving it at a third of a
        // block.
        m_videoTutorialController.btnAgain.GetComponent<RectTransform>().sizeDelta =
        new Vector2(mainScript.blockSize / 3, mainScript.blockSize / 3);

        mainScript.HideCompanion();

        screenStart.SetActive(true);
        // Keeps the video screen invisible until ShowTutorialScreen sets its alpha.
        screenTutorial.alpha = 0;

        uiTextArtelina.text = "";
        uiTextYouWillNeed.gameObject.SetActive(true);
        btnStart.gameObject.SetActive(true);
        uiTextArtelina.gameObject.SetActive(false);

        // Undoes the moves and scaling done by FirstToSecondTransition and StartTutorial on a
        // previous run.
        containerClaySticks.position = initialClaysContainerPosition;
        container3d.position = initialExperiencePosition;
        container3d.localScale = Vector3.one;


        // Clears sticks from a previous run before new ones are added below.
        foreach (Transform child in containerClaySticks.transform) {
            Destroy(child.gameObject);
        }

        calbenixInfo = mainScript.itemSelected;
        uiTextYouSelected.text = DataController.instance.GetTextUI("ui_you_selected") + ":";
        uiStartExperienceName.text = DataController.instance.GetTextNameCharacter(calbenixInfo.slugObject3D).ToUpper();
        uiTextYouSelected.gameObject.SetActive(false);
        uiStartExperienceName.gameObject.SetActive(false);

        // Counts the required colours from calbenixInfo.colors, the same array the sticks are
        // built from.
        uiTextYouWillNeed.text = DataController.instance.GetTextActivities("companion_you_will_need_artelina") + " "
                                 + calbenixInfo.colors.Length + " " + DataController.instance.GetTextActivities("companion_plasticne_colors_artelina");

        // Both prefabs are fetched from mainScript.vfs by path. The model prefab is keyed by the
        // item slug and the stick prefab by the product.
        GameObject object3DPrefab = mainScript.vfs.Get<GameObject>("prefabs/experiences/" + calbenixInfo.slugObject3D);
        object3D = Instantiate(object3DPrefab, container3d);

        List<ClayStick> sticks = new List<ClayStick>();


        GameObject claystickPrefab = mainScript.vfs.Get<GameObject>("prefabs/claysticks/clay_" + calbenixInfo.product);

        foreach (string slugColor in calbenixInfo.colors) {
            UICalbenixItemObjectColor colorInfo = null;
            // Linear search by slug. If a colour has no match, colorInfo stays null and is passed
            // to Set as null.
            foreach (UICalbenixItemObjectColor color in mainScript.colors) {
                if (color.slugColor.Equals(slugColor)) {
                    colorInfo = color;
                    break;
                }
            }
            GameObject clayStickSelected = Instantiate(claystickPrefab, containerClaySticks);
            ClayStick c = clayStickSelected.AddComponent<ClayStick>();
            c.Set(this, colorInfo);
            c.interactable = true;
            sticks.Add(c);
        }
        // Up to four sticks keep full scale; beyond that the row shrinks to 4/count. For example,
        // 8 sticks give 0.5, and y becomes -4.8 + 0.5 = -4.3, lifting the smaller row.
        containerClaySticks.localScale = sticks.Count <= 4 ? Vector3.one : Vector3.one * (1f /(sticks.Count / 4f));
        containerClaySticks.position = new Vector3(0, -4.8f + (1f - containerClaySticks.localScale.x), 10);

        // The play methods return a duration that is used as the wait. Narration, each stick's
        // animation and the second narration run one after another, with half a second between
        // them.
        yield return new WaitForSeconds(mainScript.PlayBeforeStart() + 0.5f);
        foreach (ClayStick c in sticks) {
            yield return new WaitForSeconds(c.Animate() + 0.5f);
        }
        yield return new WaitForSeconds(mainScript.PlayBeforeStartTwo() + 0.5f);
    }
    #endregion

    #region SHOW TRANSITION SCREEN
    public void ShowTransitionScreen() {
        mainScript.PlayButtonSound(0);
        // Cancels the start sequence wherever it is, so pressing start mid-narration skips the
        // rest.
        StopAllCoroutines();
        StartCoroutine(FirstToSecondTransition());
    }

    IEnumerator FirstToSecondTransition() {
        UIViewsController.instance.companionMsg.HideMessageNow();
        // Fades the UI out while the sticks drop off screen and the model grows to 1.5× and rises
        // over 3 s. The text swap after 2 s happens while the canvas is still faded.
        LeanTween.alphaCanvas(canvasGroup, 0f, 1f);
        LeanTween.moveY(containerClaySticks.gameObject, -10f, 1f).setEaseInSine();
        LeanTween.scale(container3d.gameObject, Vector3.one * 1.5f, 3f).setEaseInOutSine();
        LeanTween.moveY(container3d.gameObject, 0.3f, 3f).setEaseInOutSine();

        yield return new WaitForSeconds(2f);
        uiTextYouWillNeed.gameObject.SetActive(false);
        btnStart.gameObject.SetActive(false);

        uiTextYouSelected.gameObject.SetActive(true);
        uiStartExperienceName.gameObject.SetActive(true);

        StartCoroutine(AnimateArtelina());
        mainScript.PlayYouHadChoosen();

        LeanTween.alphaCanvas(canvasGroup, 1f, 1f);

        // The editor-only test object is enabled only when it is assigned and the app runs in the
        // Windows or macOS editor.
        if (abManagerEditorTest != null) {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
                abManagerEditorTest.SetActive(true);
            }
        }

        yield return new WaitForSeconds(1f);

        bool error = false;
        var bank = new AssetBundleLoader.AssetBundleBank();

        this.loadAsyncProgress = 0f;
        // The slider appears here. Update fakes progress until the bank reports a non-zero value.
        showSliderProgress = true;
        bank.StartLoad(new string[] { "video/clay/" + mainScript.itemSelected.slugObject3D });

        // Polls once per frame until the bundle is loaded or has failed, mapping its progress onto
        // the first half of the bar.
        while (!bank.Loaded && !bank.Error) {
            this.loadAsyncProgress = bank.Progress * 100f / 2f;
            yield return null;
        }

        error = bank.Error;

        // On failure the whole tutorial view is closed. On success the assets are preloaded before
        // the video controller is given the bank.
        if (error) {
            Debug.LogError("<bank error> " + error);
            HideTutorialView();
            yield break;
        } else {
            yield return StartCoroutine(bank.PreloadAssets());
        
            StartCoroutine(StartTutorial(bank));
        }

    } //end of FirstToSecondTransition

    /// <summary>
    /// Hands the loaded bank to the video controller and waits for its ready flag. The model then
    /// shrinks to half scale and rises 0.325 above its start height, and after 1.5 s the slider is
    /// hidden and the video screen shown.
    /// </summary>
    public IEnumerator StartTutorial(AssetBundleLoader.AssetBundleBank bank) {
        //Chama rotina loading dos videos da experiencia
        m_videoTutorialController.Initialize(calbenixInfo.slugObject3D, this, bank);

        yield return new WaitUntil(() => m_videoTutorialController.ready);

        //Mostra a tela de videos
        LeanTween.alphaCanvas(canvasGroup, 0f, 1f);

        LeanTween.scale(container3d.gameObject, Vector3.one * 0.5f, 1f).setEaseInOutSine();
        LeanTween.moveY(container3d.gameObject, initialExperiencePosition.y + 0.325f, 1f).setEaseInOutSine();

        yield return new WaitForSeconds(1.5f);
        showSliderProgress = false;
        // ShowTutorialScreen calls StopAllCoroutines, which ends the letter animation started
        // during the transition.
        ShowTutorialScreen();
        // Undoes the fade-out started above, so the UI is visible again with the video screen.
        canvasGroup.alpha = 1f;
        mainScript.sounds[0].volume = 0.1f;
    }

    /// <summary>
    /// Rebuilds the title text every 0.3 s with entry j enlarged to 1.2× the font size, cycling
    /// through all eight letters. Resetting a keeps the outer loop from finishing, so only
    /// StopAllCoroutines ends it.
    /// </summary>
    IEnumerator AnimateArtelina() {
        uiTextArtelina.gameObject.SetActive(true);
        for (int a = 0; a < int.MaxValue; a++) {
            for (int j = 0; j < artelina.Count; j++) {
                int c = 0;
                foreach (string letter in artelina) {
                    if (c == j) {
                        // Appends to the text cleared after the previous frame; the text is
                        // emptied again after each wait.
                        uiTextArtelina.text += " <size=" + uiTextArtelina.fontSize * 1.2f + ">" + letter + "</size> ";
                    } else {
                        uiTextArtelina.text += " " + letter + " ";
                    }
                    c++;
                }
                yield return new WaitForSeconds(0.3f);
                uiTextArtelina.text = "";
            }
            a = 0;
        }
    }

    #endregion

    #region SHOW TUTORIAL SCREEN
    public void ShowTutorialScreen() {
        StopAllCoroutines();
        screenStart.SetActive(false);
        screenTutorial.alpha = 1;
        m_videoTutorialController.Show();
    }
    #endregion

    #region HIDE TUTORIAL SCREEN
    public void HideTutorialScreen() {
        StopAllCoroutines();
        // Closing the tutorial is followed by the finish window; HideTutorialView has already
        // stopped coroutines and destroyed the model.
        HideTutorialView();
        mainScript.windowsFinish.DisplayWindows();
    }
    #endregion


}
