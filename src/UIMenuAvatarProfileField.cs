/*
 * Drives one child-profile row in the menu list: it makes the row the active child, shows and
 * edits the child's name, and places its edit and remove buttons. Selecting a row greys every row
 * in UIMenuWindows.profilesField and greens this one. It then saves the child code (and in school
 * mode the pending course and its level) to PlayerPrefs and WelveLorInfo, and refreshes other UI.
 * Renaming runs EnableInputField, then DisableInputField, whose CloseInput coroutine saves through
 * UIMenuWindows after half a second. The static showButtons and canvas and the shared fieldPlaying
 * index are common to every row, so the last caller's values win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIMenuAvatarProfileField : MonoBehaviour {
    [Header("AVATAR")]
    public UIAvatarProfileField avatar;

    public InputField inputNameChildren;

    public Image edgeField;

    public string code;

    [Header("BUTTONS")]
    public GameObject editButton;
    public GameObject removeButton;

    [Header("ONLY SCHOOL")]
    public Text numberInList;
    public RectTransform tNumber;
    public RectTransform tName;
    public RectTransform tPlaceholder;
    public RectTransform bEdit;
    public RectTransform bRemove;

    [HideInInspector] public int numProfileField;

    public static int numFieldToChange;
    
    private static string idToDeleted;
    [HideInInspector] public Vector2 posEditButton;
    [HideInInspector] public Vector2 posRemoveButton;

    private UIMenuWindows uiMenuController;

    /// <summary>
    /// True while the remove button is hidden and the edit button sits in its slot; it guards
    /// HideRemoveButton and DisplayRemoverButton so each acts only once per state.
    /// </summary>
    private bool isHideRemoveButton;

    /// <summary>
    /// Static, so only the first row that starts looks the canvas up by name; later rows reuse it.
    /// </summary>
    private static GameObject canvas;

    private bool firstTime = true;

    /// <summary>
    /// Static and shared by all rows: it is set by whichever of GetNameShort or GetNameShortSchool
    /// ran last, and read by DisableInputField and HideRemoveButton.
    /// </summary>
    private static bool showButtons;

    public string oldName;

    public Button button;

    void Start () {
        if (canvas == null) {
            canvas = GameObject.Find ("CanvasUIMenu");
        }
        uiMenuController = canvas.GetComponent<UIMenuWindows> ();
    }

    private bool needRefresh;
    private bool hided;
    private RectTransform rect;

    /// <summary>
    /// Texts are switched off while the row is not fully on screen and back on once it is. hided is
    /// false at start, so an off-screen row goes through Hide(false) and becomes hidden; when it is
    /// fully visible again, Hide(true) shows the texts and clears hided. firstTime shows the texts
    /// once for a row that starts visible.
    /// </summary>
    void Update () {
        if (rect == null) {
            rect = GetComponent<RectTransform> ();
        }

        if (RectTransformExtension.IsFullyVisibleFrom(rect, null))
        {
            if (hided){
                needRefresh = true;  
            }else{
                if(firstTime){
                    ShowText(true);
                    firstTime = false;
                }
            }
        }
        else
        {
            if (!hided){
                needRefresh = true;    
            }
        }

        if(needRefresh)
        {
            needRefresh = false;
            Hide(hided);
        }
    }

    /// <summary>
    /// Passing the current hided value works as a toggle: a hidden row gets ShowText(true), a shown
    /// one ShowText(false).
    /// </summary>
    private void Hide(bool h){
        ShowText(h);
        hided = !hided;
    }

    private void ShowText(bool h){
        if(tNumber != null){
            tNumber.gameObject.SetActive(h);
        }
        if(tName != null){
            tName.gameObject.SetActive(h);
        }
        if(tPlaceholder != null){
            tPlaceholder.gameObject.SetActive(h);
        }
    }

    /// <summary>
    /// Taps that come while a scroll drag is in progress are ignored.
    /// </summary>
    public void SelectChildren () {
        if (!FixScrollRect.dragged) {
            UIMenuWindows.fieldPlaying = numProfileField;
            foreach(UIMenuAvatarProfileField profile in UIMenuWindows.profilesField) {
                profile.edgeField.color = WelveLorInfo.grey.color;
            }

            // Every row gets its remove button back before this row's is hidden below, so in
            // parent mode only the selected row lacks it.
            foreach(UIMenuAvatarProfileField profile in UIMenuWindows.profilesField) {
                profile.DisplayRemoverButton ();
            }

            edgeField.color = WelveLorInfo.green.color;
            PlayerPrefs.SetString ("CHILD_SET", code);
            WelveLorInfo.CHILD_SET_APP = code;

            Debug.Log ("<school><profile> - SelectChildren() - Child: " + code);
            if (WelveLorInfo.USER_TYPE_APP.Equals ("PARENT")) {
                HideRemoveButton ();
            }else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL")) {
                // The course chosen in the course list is stored with the first child picked after
                // it and then cleared, so later child picks leave COURSE_SET and LEVEL_SET as they
                // are.
                if (UIMenuWindows.idCourseSelected != "") {
                    Debug.Log ("<school><profile> - SelectChildren() - Course: " + UIMenuWindows.idCourseSelected);
                    PlayerPrefs.SetString ("COURSE_SET", UIMenuWindows.idCourseSelected);
                    WelveLorInfo.COURSE_SET_APP = UIMenuWindows.idCourseSelected;

                    SchoolLevel level = DataController.instance.GetLevelOfCourse (UIMenuWindows.idCourseSelected);
                    if (level != null) {
                        PlayerPrefs.SetString ("LEVEL_SET", level.id);
                        WelveLorInfo.LEVEL_SET_APP = level.id;
                    }

                    UIMenuWindows.idCourseSelected = "";
                }
            }

            GameObject.Find("CanvasUI").GetComponent<UIController>().ChangeUIDataChildren();
            GameObject.Find("Coins_Indicator").GetComponent<UICoinsIndicator>().ChangeDataCoinsChildren();

            // Only ES and EN set the progress title; any other language leaves the previous text.
            if (WelveLorInfo.instance.LANGUAGE_APP.Equals ("ES")) {
                uiMenuController.textTitleWindowsProgress.text = "Progreso de " + ChildrensController.instance.childPlaying.GetFirtsName ();
            } else if (WelveLorInfo.instance.LANGUAGE_APP.Equals ("EN")) {
                uiMenuController.textTitleWindowsProgress.text = ChildrensController.instance.childPlaying.GetFirtsName () + "'s Progress";
            }
            // On each selection the timer is reset and reloaded, and the scores are replaced by an
            // empty result.
            DataController.instance.TIMER.Reset ();
            DataController.instance.TIMER.LoadChildTimes ();
            ChildrensController.instance.childScores = new BravefenProgressResult ();
        }
    }

    /// <summary>
    /// School-mode naming: hides both buttons and, for names of three or more words, keeps
    /// even-position words whole and cuts odd-position ones to an initial. Example: "Ana Maria
    /// Lopez Diaz" gives "Ana M. Lopez D. " with a trailing space, while "Ana Lopez" comes back
    /// unchanged.
    /// </summary>
    public string GetNameShortSchool (string name) {
        string[] words = name.Replace ("  ", " ").Replace ("   ", " ").Split (' ');
        string completed = "";
        showButtons = false;
        editButton.SetActive (false);
        removeButton.SetActive (false);
        inputNameChildren.contentType = InputField.ContentType.Standard;
        if (words.Length >= 3) {
            for (int i = 0; i < words.Length; i++) {
                if (i % 2 == 0) {
                    completed = completed + words [i] + " ";
                } else {
                    completed += ConvertName (words [i]);
                }
            }
            return completed;
        }
        return name;
    }

    /// <summary>
    /// An empty word, left by repeated spaces, becomes a single space.
    /// </summary>
    private string ConvertName (string name) {
        if (name.Length > 0) {
            return name [0].ToString () + ". ";
        }
        return " ";
    }

    public string nameShort;
    public string nameInitialCompleted;

    private int characterLimit;
    private int characterToSet;

    /// <summary>
    /// Parent mode keeps room for the buttons, so the limit is lower when they show. Names longer
    /// than the limit are cut to one character fewer and given "...": on a phone with buttons, a
    /// 21-character name becomes its first 19 characters plus "...". The result is also kept in
    /// nameShort for DisableInputField.
    /// </summary>
    public string GetNameShort (string name) {
        if (WelveLorInfo.USER_TYPE_APP.Equals ("PARENT")) {
            showButtons = true;
        } else {
            showButtons = false;
            editButton.SetActive (false);
            removeButton.SetActive (false);  
        }

        if(!UIMenuWindows.isTablet){
            if (showButtons) {
                characterLimit = 20;
                characterToSet = 19;
            } else {
                characterLimit = 26;
                characterToSet = 25;
            }
        }else{
            if (showButtons) {
                characterLimit = 30;
                characterToSet = 29;
            } else {
                characterLimit = 35;
                characterToSet = 34;
            }
        }

        inputNameChildren.contentType = InputField.ContentType.Standard;
        if (name.Length > characterLimit) {
            nameShort = name.Substring (0, characterToSet);
            nameShort += "...";
        } else {
            nameShort = name;
        }
        return nameShort;
    }

    /// <summary>
    /// Shows the full name for editing and hides both buttons while typing.
    /// </summary>
    public void EnableInputField () {
        UIMenuWindows.fieldPlaying = numProfileField;
        inputNameChildren.interactable = true;
        inputNameChildren.Select ();
        inputNameChildren.ActivateInputField ();
        inputNameChildren.contentType = InputField.ContentType.Name;
        // oldName is filled only while empty, so it holds the name from before the first edit
        // until a rename is saved, which CloseInput compares against.
        if (oldName == "") {
            oldName = nameInitialCompleted;
        }
        inputNameChildren.text = nameInitialCompleted;
        editButton.SetActive (false);
        if (removeButton.activeSelf) {
            removeButton.SetActive (false);
        }
    }

    /// <summary>
    /// The typed text becomes the full name, while the field shows the previous short name until
    /// CloseInput recomputes it.
    /// </summary>
    public void DisableInputField () {
        UIMenuWindows.fieldPlaying = numProfileField;
        inputNameChildren.OnDeselect (new BaseEventData (EventSystem.current));
        nameInitialCompleted = inputNameChildren.text;
        inputNameChildren.text = nameShort;
        editButton.SetActive (true);
        // The remove button returns only if HideRemoveButton has not moved it aside and buttons
        // are shown.
        if ((!isHideRemoveButton) && showButtons) {
            removeButton.SetActive (true);
        }
        StartCoroutine (CloseInput ());
    }

    /// <summary>
    /// GetNameShort runs only when the name differs from oldName, and for non-parent users it hides
    /// both buttons again. The half-second wait comes before the field is locked and the name
    /// saved.
    /// </summary>
    IEnumerator CloseInput () {
        if (!oldName.Equals (nameInitialCompleted)) {
            inputNameChildren.text = GetNameShort (nameInitialCompleted);
        }

        yield return new WaitForSeconds (0.5f);
        inputNameChildren.interactable = false;
        uiMenuController.SaveNewNameChild ();
    }

    /// <summary>
    /// Records this row as fieldPlaying before the warning opens.
    /// </summary>
    public void EliminateChildren () {
        UIMenuWindows.fieldPlaying = numProfileField;
        uiMenuController.DisplayWarningEliminateChild ();
    }

    public void AddEventOnClickButtonRemove (GameObject bt) {
        button = bt.GetComponent<Button> ();
        // The warning's button is shared by every field: earlier listeners are dropped, so one
        // click runs RemoveProfileChild once.
        button.onClick.RemoveAllListeners ();
        button.onClick.AddListener (() => uiMenuController.RemoveProfileChild ());
    }

    /// <summary>
    /// Hides the remove button and moves the edit button into its position; parent mode sets
    /// localPosition and other modes set anchoredPosition, from the same stored pair.
    /// </summary>
    public void HideRemoveButton () {
        if ((!isHideRemoveButton) && showButtons) {
            removeButton.SetActive (false);
            RectTransform bPosition = editButton.GetComponent<RectTransform> ();
            if (WelveLorInfo.USER_TYPE_APP.Equals ("PARENT")) {
                bPosition.localPosition = new Vector2 (posRemoveButton.x, posRemoveButton.y);
            } else {
                bPosition.anchoredPosition = new Vector2 (posRemoveButton.x, posRemoveButton.y);
            }
            isHideRemoveButton = true;
        }
    }

    /// <summary>
    /// Undoes HideRemoveButton, putting the edit and remove buttons back at posEditButton and
    /// posRemoveButton.
    /// </summary>
    public void DisplayRemoverButton () {
        if (isHideRemoveButton) {
            removeButton.SetActive (true);
            RectTransform bPosition = editButton.GetComponent<RectTransform> ();
            if (WelveLorInfo.USER_TYPE_APP.Equals ("PARENT")) {
                bPosition.localPosition = new Vector2 (posEditButton.x, posEditButton.y);
            } else {
                bPosition.anchoredPosition = new Vector2 (posEditButton.x, posEditButton.y);
            }
            bPosition = removeButton.GetComponent<RectTransform> ();

            if (WelveLorInfo.USER_TYPE_APP.Equals ("PARENT")) {
                bPosition.localPosition = new Vector2 (posRemoveButton.x, posRemoveButton.y);
            } else {
                bPosition.anchoredPosition = new Vector2 (posRemoveButton.x, posRemoveButton.y);
            }
            isHideRemoveButton = false;
        }
    }

    public void SetEdgeGreen () {
        edgeField.color = WelveLorInfo.green.color;
    }
}
