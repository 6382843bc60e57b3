/*
 * Sends profile updates, the list of visited experiences and trial sign-up data to the server, and
 * downloads a JSON resource file. Each builder returns an unsent UnityWebRequest, and a matching
 * coroutine sends it and reports an integer through a callback. Both parent updates pass a
 * successful reply to DoParse_ParentRefresh, which copies the returned profile onto the parent or
 * the school account, depending on USER_TYPE_APP. The three builders that post account data call
 * ReviewWindowsLoader first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;
using System.Text;
using SimpleJSON;
using Firebase.Analytics;

public class REST_User : REST
{
    // Service for set full data of a parent
    private string urlAux;

    /// <summary>
    /// Rebuilds the full profile from the given Parent. The name is first and last name joined by
    /// one space, so A and B give "A B". Both locales and the two e-mail flags go into preferences.
    /// </summary>
    public UnityWebRequest PUT_Parent_UWR(Parent parent)
    {
        ReviewWindowsLoader();

        urlAux = urlServer + "/parents/";

        UnityWebRequest www = new UnityWebRequest(urlAux, "PUT");
        www.chunkedTransfer = false;

        ParentRequest parentReq = new ParentRequest();
        User_Attributes ua = new User_Attributes(new Preferences(parent.locale, parent.locale2, parent.marketingEmails, parent.weeklyReports));
        parentReq.parent = new ParentListRequest(parent.first_name + " " + parent.last_name, parent.first_name, parent.last_name, parent.email, ua, parent.activated, parent.app_role, parent.app_country);

        string dataSend = JsonUtility.ToJson(parentReq);

        if (dataSend != null)
        {
            Debug.LogWarning("<api><json><user> - PUT Parent DATA: " + dataSend);
            byte[] postBytes = Encoding.UTF8.GetBytes(dataSend);
            www.uploadHandler = new UploadHandlerRaw(postBytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");
            www.SetRequestHeader("Authorization", "JWT " + GetJWT());
        }

        return www;
    }

    /// <summary>
    /// Reports 0 on success, after refreshing the stored profile. A 401 whose body DoParse_Error
    /// marks as session capacity full reports 2, and every other failure reports 1. The HTTP status
    /// is kept in the shared REST code field.
    /// </summary>
    public IEnumerator WaitForRequest_PUT_Parent_UWR(UnityWebRequest data, System.Action<int> action)
    {
        yield return data.SendWebRequest();        

        if (loader)
            UIViewsController.instance.HideWindowsLoading();

        if (data.isNetworkError || data.isHttpError)
        {
            code = data.responseCode;
            switch (code)
            {
                case 401:
                    DoParse_Error(data.downloadHandler.text);
                    if (DataController.instance.api.sessionCapacityFull)
                        action(2);
                    else
                        action(1);
                    break;
                case 500:
                    action(1);
                    break;
                default:
                    action(1);
                    break;
            }
        }
        else
        {
            Debug.Log("<api> - DONE");
            DoParse_ParentRefresh(data.downloadHandler.text);
            action(0);
        }
    }

    // ######################################

    public UnityWebRequest PUT_ParentExperiences_UWR(string[] ve)
    {
        ReviewWindowsLoader();

        urlAux = urlServer + "/parents/visited_experiences/";

        UnityWebRequest www = new UnityWebRequest(urlAux, "PUT");
        www.chunkedTransfer = false;

        // The array is serialized under the key visited_experiences.
        ParentExperienceRequest parentReq = new ParentExperienceRequest();
        parentReq.visited_experiences = ve;

        string dataSend = JsonUtility.ToJson(parentReq);

        if (dataSend != null)
        {
            Debug.LogWarning("<api><json><user> - PUT Parent DATA: " + dataSend);
            // Encoded as ASCII, so any character outside ASCII in an experience name is sent as
            // '?'.
            byte[] postBytes = Encoding.ASCII.GetBytes(dataSend);
            www.uploadHandler = new UploadHandlerRaw(postBytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");
            www.SetRequestHeader("Authorization", "JWT " + GetJWT());
        }

        return www;
    }

    /// <summary>
    /// Uses the same result mapping as WaitForRequest_PUT_Parent_UWR. The success reply is also a
    /// full profile and is stored the same way.
    /// </summary>
    public IEnumerator WaitForRequest_PUT_ParentExperiences_UWR(UnityWebRequest data, System.Action<int> action)
    {
        yield return data.SendWebRequest();

        if (loader)
            UIViewsController.instance.HideWindowsLoading();

        if (data.isNetworkError || data.isHttpError)
        {
            code = data.responseCode;
            switch (code)
            {
                case 401:
                    DoParse_Error(data.downloadHandler.text);
                    if (DataController.instance.api.sessionCapacityFull)
                        action(2);
                    else
                        action(1);
                    break;
                case 500:
                    action(1);
                    break;
                default:
                    action(1);
                    break;
            }
        }
        else
        {
            DoParse_ParentRefresh(data.downloadHandler.text);
            action(0);
        }
    }


    // ########################
    // ### SERVICE USER REFRESH DATA

    public void DoParse_ParentRefresh(string textToParse)
    {
        // The same text is parsed twice. JsonUtility fills the top-level fields of a Parent, while
        // SimpleJSON reads the nested preferences, whose key names do not match the Parent fields.
        var jsonData = JSON.Parse(textToParse);

        Debug.LogWarning("<api><json> PARENT REFRESH - DO PARSE: " + textToParse);

        Parent newUser = JsonUtility.FromJson<Parent>(textToParse);

        newUser.locale = jsonData["preferences"]["locale"].Value;
        newUser.locale2 = jsonData["preferences"]["locale2"].Value;
        newUser.marketingEmails = GetBooleanValue(jsonData["preferences"]["receive_marketing_emails"].Value);
        newUser.weeklyReports = GetBooleanValue(jsonData["preferences"]["receive_weekly_reports"].Value);

        // In parent mode the profile, experiences, code, activation, preferences, timestamps, role
        // and country are copied onto the existing parent. In school mode only the names, e-mail
        // and locales are copied. In any other mode nothing is stored. The target object must
        // already exist.
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            DataController.instance.parent.name = newUser.name;
            DataController.instance.parent.first_name = newUser.first_name;
            DataController.instance.parent.last_name = newUser.last_name;
            DataController.instance.parent.visited_experiences = newUser.visited_experiences;
            DataController.instance.parent.email = newUser.email;
            DataController.instance.parent.pleiq_code = newUser.pleiq_code;
            DataController.instance.parent.activated = newUser.activated;
            DataController.instance.parent.locale = newUser.locale;
            DataController.instance.parent.locale2 = newUser.locale2;
            DataController.instance.parent.marketingEmails = newUser.marketingEmails;
            DataController.instance.parent.weeklyReports = newUser.weeklyReports;
            DataController.instance.parent.updated_at = newUser.updated_at;
            DataController.instance.parent.created_at = newUser.created_at;
            DataController.instance.parent.app_role = newUser.app_role;
            DataController.instance.parent.app_country = newUser.app_country;
        } else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
        {
            DataController.instance.schoolUniqueAccount.name = newUser.name;
            DataController.instance.schoolUniqueAccount.first_name = newUser.first_name;
            DataController.instance.schoolUniqueAccount.last_name = newUser.last_name;
            DataController.instance.schoolUniqueAccount.email = newUser.email;
            DataController.instance.schoolUniqueAccount.locale = newUser.locale;
            DataController.instance.schoolUniqueAccount.locale2 = newUser.locale2;
        }
    }

    /// <summary>
    /// Posts name, e-mail, locale, country and first product to the newsletter endpoint without a
    /// JWT. Locale and product default to empty strings.
    /// </summary>
    public UnityWebRequest POST_TrialData_UWR(string userName, string userEmail, string userLocale = "", string firstProduct="")
    {
        ReviewWindowsLoader();

        urlAux = urlServer + "/sales/newsletter/";

        UnityWebRequest www = new UnityWebRequest(urlAux, "POST");
        www.chunkedTransfer = false;

        TrialDataRequest trialReq = new TrialDataRequest();

        string country = WelveLorInfo.COUNTRY_APP;
        // A null country becomes an empty string, and an empty one stays as it is.
        if (string.IsNullOrEmpty(country))
            country = "";

        trialReq.name = userName;
        trialReq.email = userEmail;
        trialReq.locale = userLocale;
        trialReq.country = country;
        trialReq.first_product = firstProduct;

        string dataSend = JsonUtility.ToJson(trialReq);

        if (dataSend != null)
        {
            Debug.LogWarning("<api><user> - JSON TRIAL DATA " + dataSend);
            byte[] postBytes = Encoding.UTF8.GetBytes(dataSend);
            www.uploadHandler = new UploadHandlerRaw(postBytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");
        }

        return www;
    }

    /// <summary>
    /// Reports 0 on success, 2 when the error body contains the text taken anywhere, and 1 for any
    /// other failure. Because this is a plain substring test, a body such as "email has been taken"
    /// reports 2.
    /// </summary>
    public IEnumerator WaitForRequest_TrialData_UWR(UnityWebRequest data, System.Action<int> action)
    {
        yield return data.SendWebRequest();

        if (loader)
            UIViewsController.instance.HideWindowsLoading();

        if (data.isNetworkError || data.isHttpError)
        {
            // The status is stored in the static REST.code, where other code can read it after
            // this call.
            REST.code = data.responseCode;
            Debug.LogWarning("<api><user> - Trial Data Error: " + REST.code + " " + data.downloadHandler.text);
            // si dice email has been taken
            if (data.downloadHandler.text.Contains("taken"))
                action(2);
            else
                action(1);
        }
        else
        {
            Debug.LogWarning("<api><user> - Trial Data OK: " + data.downloadHandler.text);
            action(0);
        }
    }

    // #################################################
    // #################################################
    // #################################################
    // Download JSON resources

    string urlFileJson = "https://resources-dev.example/Assets/Resources/resources_pleiq.json";
    /// <summary>
    /// A plain GET to the fixed urlFileJson address, with no auth header and no loader handling.
    /// </summary>
    public UnityWebRequest GetJsonFileResource()
    {
        return UnityWebRequest.Get(urlFileJson);
    }

    /// <summary>
    /// On success the raw text is saved through DataController before it is parsed, so the saved
    /// copy exists even if parsing throws. Reports 0 on success and 1 on any network or HTTP error.
    /// </summary>
    public IEnumerator WaitForRequest_GetJsonFileResource(UnityWebRequest data, System.Action<int> action)
    {
        Debug.Log("<api><json> = WaitForRequest_GetJsonFileResource()");
        yield return data.SendWebRequest();

        if (data.isNetworkError || data.isHttpError)
        {
            action(1);
        }
        else
        {
            DataController.instance.SaveJsonFileResources(data.downloadHandler.text);
            DoParse_JsonFile(data.downloadHandler.text);
            action(0);
        }
    }

    /// <summary>
    /// Replaces WelveLorInfo.instance.dataResources with a new object parsed from the text.
    /// </summary>
    private void DoParse_JsonFile(string textToParse)
    {
        UIAllDataResources resources = JsonUtility.FromJson<UIAllDataResources>(textToParse);
        WelveLorInfo.instance.dataResources = resources;
    }
}
