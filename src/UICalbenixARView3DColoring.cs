/*
 * Drives the AR screen of the 3D coloring challenge: it shows the target image for the selected
 * object, starts the Vuforia camera and the target mask animation, plays random facts with a
 * companion caption, takes screenshots and shuts tracking down again. The object choice comes
 * through the static Challenge_VIS_NAT_3D_Coloring_1.objectSelected, which builds every asset path
 * here. EnableAR brings the camera up and DisplayARView shows the canvas; HideARView stops the
 * reminder and review timers and turns the camera off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Vuforia;


public class UICalbenixARView3DColoring : MonoBehaviour
{

    public CanvasGroup canvasGroup;
    public Challenge_VIS_NAT_3D_Coloring_1 mainScript;


    public Image imgObject;

    public AudioSource audioTakePhoto;

    public AudioSource audioDidYouKnow;

    string lastObject;
    int lastNumber;



    // Vuforia -----------------
    [Header("VUFORIA AR")]
    public VuforiaBehaviour vuforiaBehaviour;
    public GameObject lightsCamera;
    public GameObject reminderTarget;
    public Animator animMaskTarget;
    // Vuforia -----------------


    #region AR
    public void DisplayARView()
    {
        SetImageObjectInTarget();
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
        mainScript.PlayScanMagicDraw();
    }

    public void HideARView()
    {
        StopCameraMainTracking();
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
    }

    #endregion

    #region EVENTS
    public void SetImageObjectInTarget() {

        Debug.Log("<challenge> - SetImageObjectInTarget() " + Challenge_VIS_NAT_3D_Coloring_1.objectSelected);

        // For an objectSelected of flower this loads Images/TargetObjects/flower_target_ar from
        // the challenge's file store.
        imgObject.sprite = mainScript.vfs.Get<Sprite>("Images/TargetObjects/" + Challenge_VIS_NAT_3D_Coloring_1.objectSelected + "_target_ar");
    }


    public void PlayDidYouKnow()
    {
        Debug.Log("<challenge> - PlayDidYouKnow()");
        if (audioDidYouKnow != null)
        {
            audioDidYouKnow.Stop();

            string objDetected = Challenge_VIS_NAT_3D_Coloring_1.objectSelected;

            // With the default limit the suffix is 1 or 2, so the clip path ends in _didyouknow_1
            // or _didyouknow_2.
            AudioClip ac = mainScript.vfs.Get<AudioClip>("Sounds/DidYouKnow/" + objDetected + "_didyouknow_" + GetRandomNumber(3));

            if (ac != null)
            {
                audioDidYouKnow.clip = ac;
                audioDidYouKnow.Play();

                // The caption text is looked up by the clip's name and stays up half a second
                // longer than the clip.
                UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(ac.name));
                UIViewsController.instance.companionMsg.ShowMessage(ac.length + 0.5f);
            }
        }
    }

    /// <summary>
    /// Random.Range with ints excludes max, so max 3 yields 1 or 2; repeating until the value
    /// differs from lastNumber makes calls after the first alternate between them.
    /// </summary>
    private int GetRandomNumber(int max=3)
    {
        int i = 0;
        do
        {
            i = Random.Range(1, max);
        }
        while (i == lastNumber);
        lastNumber = i;
        return i;
    }

    public void TouchTakeScreeshot()
    {
        StartCoroutine(TakePictureCR());
    }

    IEnumerator TakePictureCR()
    {
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
        UIViewsController.instance.companionMsg.HideMessageNow();
        // The canvas is hidden and given half a second to clear so the saved screenshot shows only
        // the camera view; the second pause keeps it hidden while saving.
        yield return new WaitForSeconds(0.5f);
        audioTakePhoto.Play();
        ScreenshotManager.SaveScreenshot("welvelor_draw", "WelveLor", "png");
        yield return new WaitForSeconds(0.5f);
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
    }

    #endregion

    #region VUFORIA
    public void EnableAR()
    {
        InitVuforia();

        WelveLorInfo.ActiveCamera(true, vuforiaBehaviour, lightsCamera);
        PleIQARController.needSetTrackables = true;
        PleIQARController.maskTargetAux = reminderTarget;
        BeginMoveTarget();
    }

    public void InitVuforia()
    {
        VuforiaRuntime.Instance.InitVuforia();
        WelveLorInfo.ActiveCamera(true, vuforiaBehaviour, lightsCamera);
    }

    public void StopCameraMainTracking()
    {
        PleIQReviewLogs.stopTimer = true;
        PleIQReminderPlayTracking.beginPlayReminder = false;
        PleIQReminderPlayTracking.donePlayReminder = true;
        // Stop tracking Reminder in Trial Mode
        if (DataController.instance.InTrialdMode())
        {
            PleIQRemindersTracking.beginPlayReminder = false;
            PleIQRemindersTracking.donePlayReminder = true;
        }
        StartCoroutine(CameraOff());
    }

    IEnumerator CameraOff()
    {
        WelveLorInfo.ActiveCamera(false);
        yield return null;
    }

    public void BeginMoveTarget()
    {
        animMaskTarget.SetBool("touch_correct", true);
        animMaskTarget.speed = 0.3f;
    }
    #endregion
}
