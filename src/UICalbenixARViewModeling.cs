/*
 * Runs the AR screen of the clay modeling challenge. Showing it switches on the AR camera object,
 * turns off the non-AR lights, hides the companion and, if a prompt clip is set, plays it after
 * half a second; hiding reverses these steps and stops tracking. SetImageTrackableTarget downloads
 * the marker image for the selected item's product. EnableAR initializes Vuforia, activates the
 * camera, flags trackables for setup and starts the mask animation; StopCameraMainTracking closes
 * reminder and timer tracking and turns the camera off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Vuforia;

public class UICalbenixARViewModeling : MonoBehaviour
{

    public GameObject cameraAR;
    public CanvasGroup canvasGroup;
    public Challenge_KIN_VIS_Modeling_Clay_1 mainScript;

    public AudioSource audioTakePhoto;
    public AudioSource audioDidYouKnow;

    public AudioClip audioScanThisSymbol;

    [Header("VISUAL TARGET AR")]
    public Text textLocation;
    public Image imgTrackable;
    public UIImageDownload imageDownload;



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
        mainScript.HideCompanion();
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
        cameraAR.SetActive(true);
        mainScript.lightsNotAR.SetActive(false);
        if (audioScanThisSymbol != null) {
            // The prompt reuses the fact audio source, replacing whatever clip it held.
            audioDidYouKnow.clip = audioScanThisSymbol;
            audioDidYouKnow.PlayDelayed(0.5f);
        }
    }

    public void HideARView()
    {
        StopCameraMainTracking();
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
        cameraAR.SetActive(false);
        mainScript.lightsNotAR.SetActive(true);
    }
    #endregion

    #region EVENTS

    public void TouchTakeScreeshot()
    {
        StartCoroutine(TakePictureCR());
    }

    IEnumerator TakePictureCR()
    {
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
        UIViewsController.instance.companionMsg.HideMessageNow();
        // Half-second pauses let the hidden canvas leave the frame before the screenshot and keep
        // it hidden while the file is written.
        yield return new WaitForSeconds(0.5f);
        audioTakePhoto.Play();
        ScreenshotManager.SaveScreenshot("welvelor_draw", "WelveLor", "png");
        yield return new WaitForSeconds(0.5f);
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
    }

    public void SetImageTrackableTarget() {

        Debug.Log("<challenge> - SetImageTrackableTarget() " + mainScript.itemSelected.product + " " + mainScript.itemSelected.slugObject3D);

        // ToLower is applied twice, which has no extra effect. The file name is
        // marker_calbenix_<product>.jpg.
        string productNameLower = mainScript.itemSelected.product.ToString().ToLower();

        string nameFile = "marker_calbenix_" + productNameLower.ToLower() + ".jpg";

        // For a product named ABC the request is the trackables base URL plus
        // marker_calbenix_abc.jpg, which is also passed as the local file name.
        imageDownload.LoadImgByUrl(WelveLorInfo.URL_TRACKABLES_CALBENIX_IMGS + nameFile, nameFile);

   
        textLocation.text = DataController.instance.GetTextUI("ui_calbenix_scan_symbol_package");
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

    public void InitVuforia() {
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
        // Runs as a coroutine started from StopCameraMainTracking; the camera is switched off at
        // once and the routine ends after one frame.
        WelveLorInfo.ActiveCamera(false);
        yield return null;
    }

    public void BeginMoveTarget()
    {
        animMaskTarget.SetBool("touch_correct", true);
        // Speed 0.3 plays the mask animation at under a third of its normal rate.
        animMaskTarget.speed = 0.3f;
    }
    #endregion
}
