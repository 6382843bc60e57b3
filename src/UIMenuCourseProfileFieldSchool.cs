/*
 * Drives one course row in the school menu: it hides its texts while not fully on screen and, when
 * tapped, marks itself as the selected course and opens the profile window. Selection greys every
 * row in UIMenuWindows.coursesField, greens this one, stores id and name in UIMenuWindows, resets
 * the avatar rows and, half a second later, shows the profile window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMenuCourseProfileFieldSchool : MonoBehaviour
{
    [Header("ONLY SCHOOL")]
    public InputField inputNameCourse;
    public Text wordCourse;

    public Image edgeField;

    public RectTransform iCourse;
    public RectTransform tCourse;
    public RectTransform tName;
    public RectTransform tPlaceholder;
    public RectTransform bEdit;
    public RectTransform bRemove;

    [HideInInspector]
    public string id;
    [HideInInspector]
    public string name;

    /// <summary>
    /// Static, so while one row's ShowProfilesSection waits, taps on every course row are ignored.
    /// </summary>
    private static bool enableTouch = true;

    private UIMenuWindows menuWindows;

    void Start(){
        menuWindows = GameObject.Find("CanvasUIMenu").GetComponent<UIMenuWindows>();
    }

    private bool firstTime = true;
   
    private bool needRefresh;
    private bool hided;
    private RectTransform rect;
     /// <summary>
     /// Same visibility toggle as the avatar rows: off-screen rows hide tName, tCourse and
     /// tPlaceholder, and they return when fully visible.
     /// </summary>
     void Update() {
        if (rect == null)
        {
            rect = GetComponent<RectTransform>();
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

    private void Hide(bool h){
        ShowText(h);
        hided = !hided;
    }

    private void ShowText(bool h){
        if(tName != null){
            tName.gameObject.SetActive(h);
        }
        if(tCourse != null){
            tCourse.gameObject.SetActive(h);
        }
        if(tPlaceholder != null){
            tPlaceholder.gameObject.SetActive(h);
        }
    }

    public void SelectCourse(){
        if (!FixScrollRect.dragged) {
            if(enableTouch){
                foreach(UIMenuCourseProfileFieldSchool course in UIMenuWindows.coursesField)
                {
                    course.edgeField.color = WelveLorInfo.grey.color;
                }
                edgeField.color = WelveLorInfo.green.color;

                // The stored course id is consumed by the next child selection in school mode,
                // which saves it and then clears it.
                UIMenuWindows.idCourseSelected = id;
                UIMenuWindows.nameCourseSelected = name;
                menuWindows.ResetAvatarsProfilesFields();
                StartCoroutine(ShowProfilesSection());
                
            }
        }
    }

    /// <summary>
    /// enableTouch stays false for the half-second wait, so a second tap cannot start another
    /// coroutine.
    /// </summary>
    IEnumerator ShowProfilesSection(){
        Debug.Log(">> ShowProfilesSection");
        enableTouch = false;
        yield return new WaitForSeconds(0.5f);
        menuWindows.DisplayWindowsProfile();
        enableTouch = true;
    }

    public void SetEdgeGreen(){
        edgeField.color = WelveLorInfo.green.color;
    }
    public void SetEdgeGrey(){
        edgeField.color = WelveLorInfo.grey.color;
    }

}
