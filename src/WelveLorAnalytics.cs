/*
 * Sends app usage events to Firebase Analytics and to Unity Analytics. The Firebase methods send
 * only when DataController.isEnabledFirebase and runFirebase are both true. The Unity custom
 * events are sent when runUnity is true, and each attaches the same context built by the private
 * Get helpers: language, license, app mode, AR display and usually account mode. GetString turns
 * null or empty names into "empty". BeginEventTime and StopEventTime switch per-frame timers that
 * Update accumulates, and the activity loggers stop the activity timer after they send.
 */
using System;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Analytics;
using Parameter = Firebase.Analytics.Parameter;

public class WelveLorAnalytics : MonoBehaviour
{
    /// <summary>
    /// Both flags start true and nothing in this class changes them. runUnity gates the Unity
    /// Analytics path and runFirebase the Firebase path.
    /// </summary>
    bool runUnity = true;
    bool runFirebase = true;

    /// <summary>
    /// Each needTime flag makes Update add to its seconds field. Only BeginEventTime zeroes a
    /// seconds field, so stopping a timer freezes its total rather than clearing it.
    /// </summary>
    bool needTimeActivity;
    float secondsEventActivity;
    bool needTimeView;
    float secondsEventView;
    string lastScreen;
    /// <summary>
    /// Overwritten by GetMode each time that method runs.
    /// </summary>
    string mode;

    public enum TIME { Activity, View }

    /// <summary>
    /// With onlyOneTime, a PlayerPrefs int keyed by the event name acts as a sent-once flag and is
    /// set to 1 just before logging, so later calls skip the event on this device. The flag is
    /// written only when Firebase is enabled, so a call made while it is disabled does not use it
    /// up. The parameter name and value are the event name with _pn and _ll appended.
    /// </summary>
    public void FBEvent(string _event, bool onlyOneTime = false)
    {
        Debug.Log("<fb><analytics><firebase> = FBEvent: [" + _event + "] " + EnabledFB().ToString() + " " + runFirebase.ToString());
        if (onlyOneTime)
        {
            if (PlayerPrefs.GetInt(GetString(_event)) == 0 && EnabledFB() && runFirebase)
            {
                Debug.Log("<fb><analytics><firebase> = Firebase: ENTER " + GetString(_event));
                PlayerPrefs.SetInt(GetString(_event), 1);
                FirebaseAnalytics.LogEvent(GetString(_event), GetString(_event + "_pn"), GetString(_event + "_ll"));
            }
        }
        else if (EnabledFB() && runFirebase)
        {
            Debug.Log("<fb><analytics><firebase> = Firebase: ENTER " + GetString(_event));
            FirebaseAnalytics.LogEvent(GetString(_event), GetString(_event + "_pn"), GetString(_event + "_ll"));
        }
    }

    /// <summary>
    /// _category becomes the Firebase event name, _event the parameter name and _label the
    /// parameter value. The default empty label is sent as "empty".
    /// </summary>
    public void LogEventFB(string _category, string _event, string _label = "", int n = 1)
    {
        Debug.Log("<fb><analytics><firebase> = LogEventFB() " + _category + " " + _event + " " + _label);
        if (EnabledFB() && runFirebase)
        {
            Debug.Log("<fb><analytics><firebase> = Firebase: ENTER " + GetString(_event));
            FirebaseAnalytics.LogEvent(GetString(_category), GetString(_event), GetString(_label));
        }
    }

    /// <summary>
    /// Logs two Firebase events under the same name: first one carrying views_app = 1 as a long,
    /// then one with the _pn/_ll name-value pair, as FBEvent does.
    /// </summary>
    public void LogScreenFB(string nameValue)
    {
        Debug.Log("<fb><analytics><firebase> = LogScreenFB() " + nameValue);
        if (EnabledFB() && runFirebase)
        {
            Debug.Log("<fb><analytics><firebase> = Firebase: ENTER SCREEN " + GetString(nameValue));
            FirebaseAnalytics.LogEvent(GetString(nameValue),
                new Parameter("views_app", 1L));
            FirebaseAnalytics.LogEvent(GetString(nameValue), GetString(nameValue + "_pn"), GetString(nameValue + "_ll"));
        }
    }


    public bool EnabledFB()
    {
        if (DataController.isEnabledFirebase)
        {
            return true;
        }
        return false;
    }


    public void Awake()
    {

    }

    /// <summary>
    /// Adds the frame's scaled delta time to each running timer. Totals are therefore in seconds
    /// and do not grow while Time.timeScale is 0.
    /// </summary>
    public void Update()
    {
        if (needTimeActivity)
            secondsEventActivity += Time.deltaTime;
        if (needTimeView)
            secondsEventView += Time.deltaTime;
    }

    /// <summary>
    /// slug must not be null, because ToLower runs before GetString can replace it.
    /// </summary>
    public void LogOpenNotification(string slug)
    {
        var nameValue = GetString(slug.ToLower());
        Debug.Log("<analytic><notifications> - LogOpenNotification() " + nameValue);
        if (runUnity)
        {
            var myEvent = "welvelor_open_notifications";
            var myData = new Dictionary<string, object>();
            myData.Add("name_activity", GetString(nameValue.ToLower()));
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }
    }

    /// <summary>
    /// Zeroes the chosen counter and starts it. Calling it again while the counter runs restarts it
    /// from zero.
    /// </summary>
    public void BeginEventTime(TIME t)
    {
        switch (t)
        {
            case TIME.Activity:
                secondsEventActivity = 0;
                needTimeActivity = true;
                break;
            case TIME.View:
                secondsEventView = 0;
                needTimeView = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only stops accumulation. The counter keeps its value until the next BeginEventTime.
    /// </summary>
    public void StopEventTime(TIME t)
    {
        switch (t)
        {
            case TIME.Activity:
                {
                    needTimeActivity = false;
                    break;
                }

            case TIME.View:
                {
                    needTimeView = false;
                    break;
                }
            default:
                break;
        }
    }


    /// <summary>
    /// The literal "Story" is swapped for Story.idStory before lowercasing, so a story is reported
    /// under its own id. The activity timer is stopped even when runUnity is false.
    /// </summary>
    public void LogActivityUncompleted(string nameValue)
    {
        if (nameValue == "Story")
            nameValue = Story.idStory;

        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_open_activity";
            var myData = new Dictionary<string, object>();
            myData.Add("name_activity", GetString(nameValue.ToLower()));
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }

        StopEventTime(TIME.Activity);
    }

    /// <summary>
    /// Same flow as LogActivityUncompleted, but the event name is welvelor_done_activity and the
    /// already cleaned name is sent as it is.
    /// </summary>
    public void LogActivityCompleted(string nameValue)
    {
        if (nameValue == "Story")
            nameValue = Story.idStory;

        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_done_activity";
            var myData = new Dictionary<string, object>();
            myData.Add("name_activity", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }

        StopEventTime(TIME.Activity);
    }


    /// <summary>
    /// Unlike the other Unity loggers, the name here is neither lowercased nor defaulted to
    /// "empty". Instead it is prefixed with the account mode, so in standard AR mode "Balloons"
    /// becomes "welvelor_Balloons" and otherwise "cx_Balloons".
    /// </summary>
    public void LogExperienceView(string nameValue)
    {
        Debug.Log("<analytic> - LogExperienceView() " + nameValue);
        if (runUnity)
        {
            nameValue = GetMode() + "_" + nameValue;
            var myEvent = "welvelor_experience_view";
            var myData = new Dictionary<string, object>();
            myData.Add("name_experience", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }
    }

    /// <summary>
    /// This method and the loggers after it share one shape: lowercase the value, default it to
    /// "empty", then send a fixed event name with the value under its own key plus the common
    /// context fields.
    /// </summary>
    public void LogScreen(string nameValue)
    {
        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_screen_view";
            var myData = new Dictionary<string, object>();
            myData.Add("name_screen_view", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }
    }

    public void LogButtonTouch(string nameValue)
    {
        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_button_touch";
            var myData = new Dictionary<string, object>();
            myData.Add("name_button", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }
    }

    public void LogBreakTime(string nameValue)
    {
        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_break_time";
            var myData = new Dictionary<string, object>();
            myData.Add("name_status", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }
    }

    /// <summary>
    /// language_app holds DataController.lang as it is at call time. Whether it shows the old or
    /// the new language depends on whether the language was updated before this call.
    /// </summary>
    public void LogLanguageSelected(string nameValue)
    {
        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_language";
            var myData = new Dictionary<string, object>();
            myData.Add("name_status", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }
    }

    /// <summary>
    /// mode_ar is read from DataController.ARDisplay at call time, in the same way the language
    /// value is read in LogLanguageSelected.
    /// </summary>
    public void LogModeARSelected(string nameValue)
    {
        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_mode_ar";
            var myData = new Dictionary<string, object>();
            myData.Add("name_status", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }
    }

    public void LogBookSelected(string nameValue)
    {
        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_book_selected";
            var myData = new Dictionary<string, object>();
            myData.Add("name_book", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }
    }

    public void LogProductTypeSelected(string nameValue)
    {
        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_type_product_selected";
            var myData = new Dictionary<string, object>();
            myData.Add("name_product", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            myData.Add("mode_account", GetMode());
            AnalyticsEvent.Custom(myEvent, myData);
        }
    }

    /// <summary>
    /// This shares the done-activity event name with LogActivityCompleted. It uses the
    /// caldario_action key and sends no mode_account.
    /// </summary>
    public void LogABC(string nameValue)
    {
        nameValue = GetString(nameValue.ToLower());
        if (runUnity)
        {
            var myEvent = "welvelor_done_activity";
            var myData = new Dictionary<string, object>();
            myData.Add("caldario_action", nameValue);
            myData.Add("language_app", GetLanguage());
            myData.Add("license_user", GetLicenseUser());
            myData.Add("mode_app", GetModeApp());
            myData.Add("mode_ar", GetARDisplay());
            AnalyticsEvent.Custom(myEvent, myData);
        }

        StopEventTime(TIME.Activity);
    }

    /// <summary>
    /// Only null and "" become "empty". Any other string, including whitespace, passes through
    /// unchanged.
    /// </summary>
    private string GetString(string s)
    {
        if (string.IsNullOrEmpty(s))
            return "empty";
        else
            return s;
    }

    /// <summary>
    /// Returns the lowercased text of DataController.appMode, with the same "empty" fallback.
    /// </summary>
    private string GetModeApp()
    {
        var s = DataController.appMode.ToString().ToLower();
        if (string.IsNullOrEmpty(s))
            return "empty";
        else
            return s;
    }

    private string GetARDisplay()
    {
        var s = DataController.ARDisplay.ToString().ToLower();
        if (string.IsNullOrEmpty(s))
            return "empty";
        else
            return s;
    }

    private string GetLanguage()
    {
        // Unlike the app mode and AR display helpers, this keeps the original casing of the
        // language text.
        var s = DataController.lang.ToString();
        if (string.IsNullOrEmpty(s))
            return "empty";
        else
            return s;
    }

    /// <summary>
    /// Returns "" rather than "empty" when WelveLorInfo.instance is null. Otherwise it reads the
    /// parent or school license, depending on an exact, case-sensitive match of "PARENT".
    /// </summary>
    private string GetLicenseUser()
    {
        var s = "";
        if (WelveLorInfo.instance != null)
        {
            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT", StringComparison.Ordinal))
                s = DataController.instance.parent.licenseType;
            else
                s = DataController.instance.schoolUniqueAccount.licenseType;

            if (string.IsNullOrEmpty(s))
                return "empty";
        }
        return s;
    }

    /// <summary>
    /// Returns "welvelor" in standard AR mode and "cx" otherwise. The result is also kept in the
    /// mode field.
    /// </summary>
    private string GetMode()
    {
        if (DataController.instance.InStandardARMode())
            mode = "welvelor";
        else
            mode = "cx";
        return mode;
    }
}
