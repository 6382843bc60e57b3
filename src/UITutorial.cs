/*
 * Runs the swipe-paged intro tutorial. Awake sizes the continue button, dot row and buy button
 * from the canvas width and makes the content strip numSliders canvas widths wide. Start creates
 * one page and one dot per slide and requests the page images. OnDrag records pointer positions,
 * and OnPointerClick compares the first and last of them to choose a direction and a target
 * offset. Update then moves the content a fixed step each frame until it passes that offset, snaps
 * to the page, and updates numSlider, the edge flags and the dots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using Firebase.Analytics;

/*
 * Funcionalidad
 *  - Mostrar todos los elementos del tutorial en el canvas con el tamaño de este
 *  - La seleccion se hace presionando el boton de continuar que cambia de pantalla
 */
 public class UITutorial : MonoBehaviour, IPointerClickHandler, IDragHandler {
    /// <summary>
    /// The horizontal span of one page in content units: page i covers (i - 1) to i canvas widths,
    /// rounded to two decimals. For example, page 2 at width 200 covers 200 to 400.
    /// </summary>
    public class RangeSlider{
        public double rmin;
        public double rmax;
        public RangeSlider(double a, double b){
            rmin = a;
            rmax = b;
        }
        public RangeSlider(){

        }
    }

    // PREFABS ELEMENTS //
    [Header("PREFABS ELEMENTS")]
    public GameObject sliderPrefab;
    public GameObject sliderPointPrefab;
    public RectTransform canvas;
    public RectTransform content;
    public RectTransform buttonContinue;
    public RectTransform sliderPoints;
    public RectTransform containerPoints;
    public RectTransform buttonBuyWelveLor;
    public RectTransform buttonBuyWelveLorFill;
    public Text textContinue;
    public Text textBuyWelveLor;
    /// <summary>
    /// Page count; the content strip is numSliders times the canvas width.
    /// </summary>
    public int numSliders;
    /// <summary>
    /// Static copy of the first page's number (numSlider, 1), so UITutorialSlider.SetPosition can
    /// tell when a new layout pass begins.
    /// </summary>
    public static int nS;

    // TUTORIAL's DIMENSIONS //
    public static float wCanvas;
    /// <summary>
    /// These statics hold the layout that Awake computes, and UITutorialSlider and UITutorialPoints
    /// read them.
    /// </summary>
    public static float hCanvas;
    public static float wContinue;
    public static float hContinue;
    public static float hPoints;
    /// <summary>
    /// True between gestures. The first OnDrag of a gesture starts a new points list and clears
    /// this flag, and OnPointerClick sets it again.
    /// </summary>
    private bool go = true;
    private List<RangeSlider> ranges;
    private List<UITutorialPoint> pointsTutorial;
    int numSlider = 1;
    /// <summary>
    /// Multiplier on DRAG_SPEED: each Update frame of a slide moves the content by DRAG_SPEED times
    /// force units.
    /// </summary>
    private float force;

    // SLIDERS //
    public List<UITutorialSlider> sliders;
    public float sizeContent;
    public static bool inBorderRightLimit = false;
    public static bool inBorderLeftLimit = true;

    // DRAG DETECTION CONFIG //
    private static bool dragging = false;
    private float DRAG_SPEED;
    private float limitDrag;
    private float movedPosXAux;
    private float time;
    public List<Vector2> points;
    public static bool clicRight = false;
    private float spaceClick;
    public static bool dragRight = false;
    /// <summary>
    /// Running offset: it drops by one canvas width for each forward page and rises by one for each
    /// backward page. It is reset to 0 when UITutorialSlider places page one.
    /// </summary>
    public static float movedPosX = 0;
    private float rest;

    void Awake() {
        nS = numSlider;

        // SET FORCE DEPEND OF DEVICE
        if (WelveLorInfo.IsTablet(canvas.rect.width)) {
            // TABLET
            force = 20;  
            force = 20;  
        } else if (canvas.rect.width <= 160) {
            // IPHONE 5
            force = 10; 
        } else {
            // IPHONE DEFAULT
            force = 20;
        }

        PlayerPrefs.SetInt("FIRST_TIME", 1);

        // RESIZE VIEW //
        wCanvas = canvas.rect.width;
        hCanvas = canvas.rect.height;
        // All sizes scale with the canvas width; for example, a 200-wide phone canvas gets a 166 ×
        // 26 continue button and dots 3.9 high.
        if (WelveLorInfo.IsTablet(wCanvas)) {
            SetContinueDimension(35f,9.5f);
            hPoints = hContinue * 12f / 100f; // Height container points

            SetContainerPoints(15f, 0.8f);
            SetButtonBuyWelveLorSize(85f, 70f);
        } else  {
            if (wCanvas <= 160) {
                SetContinueDimension(87f,17f);
            } else {
                SetContinueDimension(83f,13f);
            }
            hPoints = hContinue * 15f / 100f; // Height container points

            SetContainerPoints(25f, 0.9f);
            SetButtonBuyWelveLorSize(85f, 90f);
        }

        buttonContinue.sizeDelta = new Vector2(wContinue, hContinue);
        buttonContinue.anchoredPosition = new Vector2(0, hContinue / 2.1f);

        // RESIZE CONTENT
        sizeContent = wCanvas * numSliders;
        content.sizeDelta = new Vector2(sizeContent, content.rect.y);
    }

    // Start is called before the first frame update
    void Start() {

        if (DataController.instance.ANA != null) {

            DataController.instance.ANA.LogScreen("tutorial_intro");
        }

        sliders = new List<UITutorialSlider>();
        ranges = new List<RangeSlider>();
        pointsTutorial = new List<UITutorialPoint>();

        for(int i = 1; i <= numSliders; i++) {

            // SLIDERS //
            GameObject slider = Instantiate(sliderPrefab);
            slider.transform.SetParent(content.gameObject.transform, false);
            UITutorialSlider uISlider = slider.GetComponent<UITutorialSlider>();

            uISlider.textTitle.text = DataController.instance.GetTextUI("ui_tutorial_title_" + i);
            uISlider.textInfo.text = DataController.instance.GetTextUI("ui_tutorial_desc_" + i);
            textBuyWelveLor.text = DataController.instance.GetTextUI("ts_buy");
            
            // Pages must be placed in increasing order, because each page takes its x from the
            // running spaceUsedX left by the previous call.
            uISlider.SetPosition(i);

            sliders.Add(uISlider);

            // POINTS //
            GameObject point = Instantiate(sliderPointPrefab);
            point.transform.SetParent(containerPoints.transform, false);
            pointsTutorial.Add(point.GetComponent<UITutorialPoint>());

            // RANGE DRAG //
            RangeSlider range = new RangeSlider(
                Math.Round(((i * wCanvas) - wCanvas), 2),
                Math.Round((i * wCanvas), 2)
            );
            ranges.Add(range);
        }
        CalculateSpaceOfClick();

        if (WelveLorInfo.IsTablet(wCanvas)) {
            DRAG_SPEED = 2;
        } else {
            DRAG_SPEED = 2;
        }

        RefreshPointsTutorial();
        LoadImgSlider();
    }

    private void LoadImgSlider() {
        StartCoroutine(RunLoadImagSliders());
    }

    /// <summary>
    /// Requests one image per page, named by a language prefix plus "0" and the 1-based page
    /// number, and waits 0.25 s between requests.
    /// </summary>
    IEnumerator RunLoadImagSliders() {
        int i = 1;
        string nameUrl = "";
        foreach(UITutorialSlider slider in sliders) {

            if (DataController.lang == DataController.LANGUAGE.ES)
                nameUrl = "ui_tutorial_es_v01_step_0" + i + ".jpg";
            else
                nameUrl = "ui_tutorial_step_0" + i + ".jpg";
            
            slider.imgDownload.LoadImgByUrl(WelveLorInfo.URL_TUTORIALS_IMGS + nameUrl, nameUrl, true, false, true);
            i++;

            yield return new WaitForSeconds(0.25f);
        }
    }

    /// <summary>
    /// i is a 0-based page index, so the file number is i + 1, matching the name RunLoadImagSliders
    /// requested for that page. The sprite is read back from the downloaded file.
    /// </summary>
    Sprite GetSpriteSlider(int i) {
        string nameTutorial = "";

        if (DataController.lang == DataController.LANGUAGE.ES)
            nameTutorial = "ui_tutorial_es_v01_step_0" + (i+1) + ".jpg";
        else
            nameTutorial = "ui_tutorial_step_0" + (i+1) + ".jpg";

        return sliders[i].imgDownload.GetSpriteFromFile(nameTutorial);
    }

    void SetContinueDimension(float sw, float sh) {
        wContinue = wCanvas * sw / 100;
        hContinue = wCanvas * sh / 100;
    }

    /// <summary>
    /// The buy button is sw% by sh% of the continue button, and its fill is as wide and half as
    /// tall. For example, 85% and 90% of 166 × 26 give 141.1 × 23.4, with an 11.7-high fill.
    /// </summary>
    void SetButtonBuyWelveLorSize(float sw, float sh) {
        float w = wContinue * sw / 100;
        float h = hContinue * sh / 100;

        buttonBuyWelveLor.sizeDelta = new Vector2(w, h);
        buttonBuyWelveLorFill.sizeDelta = new Vector2(w, h / 2);

        // When DataController.instance.iPhoneX is set, the button drops by 3.1% of the canvas
        // height.
        if (DataController.instance.iPhoneX) {
            // Add margin in iphone x
            float margin = hCanvas * 3.1f / 100;
            buttonBuyWelveLor.localPosition = 
                new Vector2(buttonBuyWelveLor.localPosition.x, 
                            (buttonBuyWelveLor.localPosition.y - margin));
        }
    }

    void SetContainerPoints(float s, float p) {
        containerPoints.sizeDelta = new Vector2(wCanvas * s / 100, hPoints);// Width container points
        containerPoints.anchoredPosition = new Vector2(0, hContinue * p);  
    }

    /// <summary>
    /// ES and PT app languages, matched without regard to case, open one page; every other language
    /// opens the other page.
    /// </summary>
    public void GoToBuyWelveLor() {
        DataController.instance.ANA.LogButtonTouch("buy_welvelor");
        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", StringComparison.OrdinalIgnoreCase)
        || string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", StringComparison.OrdinalIgnoreCase)) {
            Application.OpenURL("https://welvelor.example/");
        } else {
            Application.OpenURL("https://welvelor.example/en");
        }
    }

    /// <summary>
    /// A LOGED_USER value of 1 leads to the main scene. Any other value sets FIRST_OPEN to 1 and
    /// loads the login and sign-up scene.
    /// </summary>
    public void GoToNext() {
        Debug.Log("<tutorial> - GoToNext()" + PlayerPrefs.GetInt("LOGED_USER"));
        if  (PlayerPrefs.GetInt("LOGED_USER").Equals(1)) {
            Debug.Log("<tutorial> - Go Main");
            ChallengeController.instance.LoadMainScene();
        } else {
            Debug.Log("<tutorial> - Go Login");
            PlayerPrefs.SetInt("FIRST_OPEN", 1);
            ChallengeController.instance.LoadLoginSingUpScene();
        }
    }

    /// <summary>
    /// Each frame of a slide moves the content one step left (forward) or right (back) until it
    /// passes limitDrag. It then snaps exactly to the page, ends the slide and changes numSlider.
    /// At an edge the slide ends at once, and numSlider still stays within 1 to 5.
    /// </summary>
    void Update() {
        if (dragging) {
            if (!dragRight) {
                if (!inBorderRightLimit) { // mover si no esta en el limite derecho
                    // Forward example: on page 2 at width 200, limitDrag is 400. The content moves
                    // until its x passes -400, then snaps to -400, and numSlider becomes 3.
                    if (-content.localPosition.x <= limitDrag) { // condicion de salto
                        content.transform.Translate(Vector3.left * DRAG_SPEED * force);
                    } else {
                        // The image of the page being left is cleared before numSlider changes,
                        // because its index comes from numSlider.
                        EliminatedRightImageSlider();
                        movedPosX += -wCanvas;
                        movedPosXAux = movedPosX;
                        if (movedPosXAux < 0f) movedPosXAux = movedPosXAux * -1f;
                        content.localPosition = new Vector2(-(numSlider * wCanvas), content.localPosition.y);
                        dragging = false;
                        // Increments only up to 5, the page that ReviewLimits treats as the right
                        // edge.
                        if (numSlider <= 4) {
                            numSlider += 1;
                        }

                        ReviewLimits(movedPosXAux);
                        RefreshPointsTutorial();
                    }
                } else {
                    dragging = false;
                    if (numSlider <= 4) {
                        numSlider += 1;
                    }

                    RefreshPointsTutorial();
                }

            } else {
                if (!inBorderLeftLimit) {
                    // Back example: on page 3 at width 200, limitDrag is 200. The content moves
                    // right until its x passes -200, then snaps to -200 (page 2's offset), and
                    // numSlider becomes 2.
                    if (content.localPosition.x <= -limitDrag) { // condicion de salto
                        content.transform.Translate(Vector3.right * DRAG_SPEED * force);
                    } else {
                        movedPosX += wCanvas;
                        movedPosXAux = movedPosX;
                        if (movedPosXAux < 0f) movedPosXAux = movedPosXAux * -1f;
                        float x = 0f;
                        if (numSlider == 1) {
                            x = (numSlider - 1) * -wCanvas;
                        } else {
                            x = (numSlider - 2) * -wCanvas;
                        }
                        content.localPosition = new Vector2(x, content.localPosition.y);
                        dragging = false;
                        if (numSlider > 1) {
                            numSlider -= 1;
                        }

                        ReviewLimits(movedPosXAux);
                        RefreshPointsTutorial();
                    }
                } else {
                    dragging = false;
                    if (numSlider > 1) {
                        numSlider -= 1;
                    }
                    RefreshPointsTutorial();
                }
            }

        }
    }

    /// <summary>
    /// Ignored while a slide runs. With more than one recorded drag point, the first and last
    /// points pick the direction and limitDrag becomes the target page's offset. With one point or
    /// none, only dragging is cleared.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        if (!dragging) {
            go = true;
            if (points.Count <= 1) {
                dragging = false;
                if (points.Count > 1) {
                    if (eventData.position.x <= spaceClick) {
                        clicRight = false;
                        PutLeftImageSlider();
                        CalculateRestMove();
                    } else if (eventData.position.x >= Screen.width - spaceClick) {
                        PutRightImageSlider();
                        EliminatedRightImageSlider();
                        CalculateRestMove();
                    }
                }
            } else {
                CalculateDistance(points[0], points[points.Count - 1]);
                if (!dragRight) {
                    limitDrag = numSlider * wCanvas;
                } else {
                    if (numSlider == 1) {
                        limitDrag = (numSlider - 1) * wCanvas;
                    } else {
                        limitDrag = (numSlider - 2) * wCanvas;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the previous page's image (index numSlider - 2, kept within 0 to 4) and hides the buy
    /// button, showing it again only when leaving page 3. PutRightImageSlider shows the button when
    /// leaving page 1, so either way it appears on page 2.
    /// </summary>
    public void PutLeftImageSlider() {
        if ((numSlider) >= 1) {
            int i = numSlider - 2;
            if (i >= 0 && i <= 4) {
                sliders[i].imageSlider.enabled = true;
                sliders[i].imageSlider.sprite = GetSpriteSlider(i);
                buttonBuyWelveLor.gameObject.SetActive(false);
                buttonBuyWelveLorFill.gameObject.SetActive(false);
                if (numSlider == 3) {
                    buttonBuyWelveLor.gameObject.SetActive(true);
                    buttonBuyWelveLorFill.gameObject.SetActive(true);
                }
            }
        }
    }
    
    /// <summary>
    /// Clears and disables the current page's image (index numSlider - 1), except on the last page.
    /// </summary>
    public void EliminatedRightImageSlider() {
        if (numSlider < numSliders) {
            int i = numSlider - 1;
            if (i >= 0 && i <= 5) {
                sliders[i].imageSlider.sprite = null;
                sliders[i].imageSlider.enabled = false;
            }
        }
    }

    /// <summary>
    /// Loads the next page's image (index numSlider, which is page numSlider + 1) when that page
    /// exists.
    /// </summary>
    public void PutRightImageSlider() {
        if (numSlider < numSliders) {
            sliders[numSlider].imageSlider.enabled = true;
            sliders[numSlider].imageSlider.sprite = GetSpriteSlider(numSlider);
            buttonBuyWelveLor.gameObject.SetActive(false);
            buttonBuyWelveLorFill.gameObject.SetActive(false);
            if (numSlider == 1) {
                buttonBuyWelveLor.gameObject.SetActive(true);
                buttonBuyWelveLorFill.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only the direction matters: a pointer moving right means going back a page. It clears
    /// points, prepares the image of the page to come, and starts the slide that Update runs.
    /// </summary>
    public void CalculateDistance(Vector2 firtsPoint, Vector2 lastPoint) {
        points = new List<Vector2>();
        if (firtsPoint.x < lastPoint.x) {
            dragRight = true;
            PutLeftImageSlider();
        } else {
            dragRight = false;
            PutRightImageSlider();
        }
        dragging = true;
    }

    /// <summary>
    /// When clicRight is set, rest is the content x plus the fewest whole widths that make it
    /// positive, so x -400 at width 200 gives 200. Otherwise rest is x plus numSlider widths, with
    /// 0 replaced by one width.
    /// </summary>
    public void CalculateRestMove() {
        bool isEnter = true;
        float aux = wCanvas;
        if (clicRight) {
            if (!inBorderRightLimit) { // mover si no esta en el limite derecho
                    while (isEnter) {
                        rest = (content.localPosition.x + aux);
                        if (rest > 0) {
                            break;
                        }
                        aux = wCanvas + aux;
                    }
                }
        } else {
            if (!inBorderLeftLimit) {
                rest = content.localPosition.x + (wCanvas * numSlider);
                if (rest == 0) rest = wCanvas;
            }
        }
    }

    /// <summary>
    /// Every drag event appends its screen position; the first one after a click starts a new list.
    /// </summary>
    public void OnDrag(PointerEventData eventData) {
        if (go) {
            points = new List<Vector2>();
            go = false;
        }
        points.Add(eventData.position);
    }

    public void ReviewLimits(float movedPosXAux) {
        if (numSlider == 5) {
            inBorderRightLimit = true;
        } else {
            inBorderRightLimit = false;
        }
        if (numSlider == 1) {
            inBorderLeftLimit = true;
        } else {
            inBorderLeftLimit = false;
        }
    }

    /// <summary>
    /// The dot at index numSlider - 1 turns grey and every other dot turns white.
    /// </summary>
    public void RefreshPointsTutorial() {
        for(int i = 0; i < pointsTutorial.Count; i++) {
            if((i+1) == numSlider) pointsTutorial[i].SetColorGrey();
            else pointsTutorial[i].SetColorWhite();
        }
    }

    public void CalculateSpaceOfClick() {
        // Uses integer arithmetic, so a screen 1125 pixels wide gives 112.
        spaceClick = Screen.width * 10 / 100;
    }
 }
