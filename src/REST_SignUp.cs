/*
 * Builds and runs account requests: sign-up, product and calbenix code activation, resending the
 * confirmation e-mail, and checking whether an e-mail exists. Each operation is a pair of methods.
 * A builder returns an unsent UnityWebRequest with its JSON body and headers, and a coroutine
 * sends it, hides the loading window, stores any parsed reply in DataController.instance and
 * reports an integer result through a callback. Some coroutines hide the loading window only when
 * the loader flag is set. The two activation builders store the code in lastSerial, which the
 * matching coroutine later passes to the parent. Authenticated calls carry a JWT header from
 * GetJWT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System.Text;
using SimpleJSON;
using Firebase.Analytics;

public class REST_SignUp : REST
{
    private static readonly string POSTWishlistGetURL = urlServer + "users";

    private string urlAux;
    private string idAux;
    private Dictionary<string, string> postHeader;
    /// <summary>
    /// Holds the last code passed to either activation builder. Building a second request before
    /// the first completes overwrites it.
    /// </summary>
    private string lastSerial;

    /// <summary>
    /// pLang and sLang become the preference locales, and both e-mail flags are set true. The
    /// password is sent twice, as password and password_confirmation. The serialized object is then
    /// wrapped as {"user": ...}, because JsonUtility emits only the object's own fields, with no
    /// outer key.
    /// </summary>
    public UnityWebRequest POST_SignUp_UWR(string uFirstName, string uLastName, string uEmail, string uPassword, string pLang, string sLang)
    {
        urlAux = urlServer + "/users/signup/";

        UnityWebRequest www = new UnityWebRequest(urlAux, "POST");
        // With chunked transfer off, the body is sent with a known length instead of in chunks.
        www.chunkedTransfer = false;

        Preferences p = new Preferences(pLang, sLang, true, true);

        SignUpListRequest signUpR = new SignUpListRequest();
        signUpR.first_name = uFirstName;
        signUpR.last_name = uLastName;
        signUpR.email = uEmail;
        signUpR.password = uPassword;
        signUpR.password_confirmation = uPassword;
        signUpR.preferences = p;

        string dataSend = JsonUtility.ToJson(signUpR);

        dataSend = "{\"user\":" + dataSend + "}";
        if (dataSend != null)
        {
            Debug.LogWarning("<api><json> SIGN UP - POST: " + uEmail);
            // UTF-8 keeps names with non-ASCII letters intact.
            byte[] postBytes = Encoding.UTF8.GetBytes(dataSend);
            www.uploadHandler = new UploadHandlerRaw(postBytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");
        }

        return www;
    }

    /// <summary>
    /// Reports 1 on success, 0 for 401, 422 or 500, and 503 for 503. Any other error status
    /// reports 0.
    /// </summary>
    public IEnumerator WaitForRequest_SignUp_UWR(UnityWebRequest data, System.Action<int> action)
    {
        yield return data.SendWebRequest();

        // The inherited loader flag decides whether the loading window is hidden before either
        // outcome is reported.
        if (loader)
            UIViewsController.instance.HideWindowsLoading();            

        if (data.isNetworkError || data.isHttpError)
        {
            Debug.LogError("<api><signup> - There was an error sending request: " + data.error + " " + data.responseCode);
            long status = data.responseCode;
            switch (status)
            {
                // Cases when a SignUp already exist
                case 401:
                case 422:
                case 500:
                    action(0);
                    break;
                case 503:
                    action(503);
                    break;
                default:
                    action(0);
                    break;
            }
        }
        else
        {
            Debug.Log("<api><signup> - SignUp Successful");
            // The reply is parsed before action(1), so the callback already sees the new user in
            // DataController.
            DoParse_SignUp(data.downloadHandler.text);
            action(1);
        }
    }

    /// <summary>
    /// Always replaces DataController.instance.user with a fresh User. The fields are filled only
    /// when the reply carries a non-empty jwt. Otherwise the stored user is blank apart from the
    /// two e-mail flags. Missing keys read as empty strings through SimpleJSON and as 0 for
    /// children_count, instead of throwing.
    /// </summary>
    public void DoParse_SignUp(string textToParse)
    {
        var jsonData = JSON.Parse(textToParse);

        Debug.LogWarning("<api><signup> - JSON SIGN UP - DO PARSE");

        User newUser = new User();

        if (jsonData["jwt"].Value != "")
        {
            newUser.jwt = jsonData["jwt"].Value;
            newUser.id = jsonData["user"]["id"].Value;
            newUser.name = jsonData["user"]["name"].Value;
            newUser.first_name = jsonData["user"]["first_name"].Value;
            newUser.last_name = jsonData["user"]["last_name"].Value;
            newUser.email = jsonData["user"]["email"].Value;
            newUser.pleiq_code = jsonData["user"]["pleiq_code"].Value;
            newUser.typeUser = jsonData["user"]["account_type"].Value;
            newUser.activated = GetBooleanValue(jsonData["user"]["activated"].Value);
            newUser.confirmed = GetBooleanValue(jsonData["user"]["confirmed"].Value);
            newUser.confirmedAt = jsonData["user"]["confirmed_at"].Value;
            newUser.created_at = jsonData["user"]["created_at"].Value;
            newUser.updated_at = jsonData["user"]["updated_at"].Value;
            newUser.locale = jsonData["user"]["preferences"]["locale"].Value;
            newUser.locale2 = jsonData["user"]["preferences"]["locale2"].Value;
            newUser.licenseType = jsonData["user"]["license_type"].Value;
            newUser.licenseExpiryDate = jsonData["user"]["license_expiry_date"].Value;
            newUser.expired = GetBooleanValue(jsonData["user"]["expired"].Value);
            newUser.childrenCount = jsonData["user"]["children_count"].AsInt;
            newUser.app_role = jsonData["user"]["app_role"].Value;
            newUser.app_country = jsonData["user"]["app_country"].Value;
        }

        // These are set true whatever the reply says, matching the preferences that
        // POST_SignUp_UWR sends.
        newUser.marketingEmails = true;
        newUser.weeklyReports = true;

        DataController.instance.user = newUser;
    }    

    // ########################
    // ### PUT ACTIVE SERIALS (Ingresar Código) 

    public UnityWebRequest PUT_ActiveSerial_UWR(string serial)
    {
        // Remembers the serial, so that WaitForRequest_ActiveSerial_UWR can hand it to
        // ReviewCodeProduct after a sign-up activation.
        Debug.LogWarning("<api><code> = PUT_ActiveSerial_UWR");
        lastSerial = serial;

        urlAux = urlServer + "/parents/activate";
        UnityWebRequest www = new UnityWebRequest(urlAux, "PUT");
        www.chunkedTransfer = false;

        // The body is {"parent":{"pleiq_code": "<serial>"}}, built by string concatenation.
        string newCode = "{\"parent\":{\"pleiq_code\": \"" + serial + "\"}}";

        if (newCode != null)
        {
            Debug.LogWarning("<api><code><json> - ACTIVE SERIAL - PUT: " + newCode);
            // Encoded as ASCII, so any character outside ASCII is sent as '?'.
            byte[] postBytes = Encoding.ASCII.GetBytes(newCode);
            www.uploadHandler = new UploadHandlerRaw(postBytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");
            www.SetRequestHeader("Authorization", "JWT " + GetJWT());
        }

        return www;
    }

    /// <summary>
    /// Result codes are 2 for success and 503 for a 503. A 422 reports 11, 12 or 13 when
    /// DoParse_Error marks the body as invalid, in use or license already active, checked in that
    /// order, and anything else reports 0. On success the reply's code lists are stored first. In
    /// the sign-up flow the parent is then also marked activated and asked to review lastSerial.
    /// </summary>
    public IEnumerator WaitForRequest_ActiveSerial_UWR(CASE_ACTIVATION case_act ,UnityWebRequest data, System.Action<int> action)
    {
        Debug.Log("<api><code> - WaitForRequest_ActiveSerial_UWR");
        yield return data.SendWebRequest();
        // The loading window is hidden here regardless of the loader flag.
        UIViewsController.instance.HideWindowsLoading();

        if (data.isNetworkError || data.isHttpError)
        {
            long status = data.responseCode;

            switch (status)
            {
                case 422:
                    // DoParse_Error sets the api flags that are read next. The first true flag
                    // wins, so a body marked both invalid and in use reports 11.
                    DoParse_Error(data.downloadHandler.text);
                    if (DataController.instance.api.codeInvalid)
                        action(11);
                    else if (DataController.instance.api.codeInUse)
                        action(12);
                    else if (DataController.instance.api.codeLicenseActive)
                        action(13);
                    else
                        action(0);
                    break;
                case 503:
                    action(503);
                    break;
                default:
                    action(0);
                    break;
            }
        }
        else
        {
            Debug.Log("<api><code> - Account was activated: " + WelveLorInfo.USER_TYPE_APP + " " + data.downloadHandler.text);
            DoParse_CodeActives(data.downloadHandler.text);
            if (case_act.Equals(CASE_ACTIVATION.SIGN_UP))
            {
                // With no parent, the activation marking is skipped, but success is still reported
                // with 2.
                if (DataController.instance.parent != null)
                {
                    Debug.Log("<api><code><serial> - CASE SIGN UP " + lastSerial);
                    DataController.instance.parent.activated = true;
                    DataController.instance.parent.ReviewCodeProduct(lastSerial);
                }
            }
            action(2);
        }
    }

    /// <summary>
    /// Reads the reply with JsonUtility into a User. Only active_codes and inactive_codes are
    /// copied onto the current parent, which must already exist.
    /// </summary>
    public void DoParse_CodeActives(string textToParse)
    {
        Debug.Log("<api><user> = DoParse_CodeActives: " + textToParse);

        var parsedData = JSON.Parse(textToParse);
        User newUser = JsonUtility.FromJson<User>(textToParse);

        DataController.instance.parent.active_codes = newUser.active_codes;
        DataController.instance.parent.inactive_codes = newUser.inactive_codes;
    }

    // ##### RESEND EMAIL CONFIRMATION

    public UnityWebRequest POST_ResendEmailConfirmation_UWR()
    {
        urlAux = urlServer + "/users/resend_confirmation_email";

        UnityWebRequest www = new UnityWebRequest(urlAux, "POST");
        www.chunkedTransfer = false;

        // jwtAux is a field from the REST base, so the token stays there after this call.
        jwtAux = GetJWT();
        // The body is an empty JSON object, so only the JWT header identifies whose e-mail is
        // resent.
        byte[] postBytes = Encoding.UTF8.GetBytes("{}");
        www.uploadHandler = new UploadHandlerRaw(postBytes);
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");
        www.SetRequestHeader("Authorization", "JWT " + jwtAux);

        return www;
    }

    /// <summary>
    /// 401, 422 and 500 call the action with 0. Other error statuses, 503 included, also call the
    /// action with 0.
    /// </summary>
    public IEnumerator WaitForRequest_ResendEmailConfirmation_UWR(UnityWebRequest data, System.Action<int> action)
    {
        yield return data.SendWebRequest();

        if (loader)
            UIViewsController.instance.HideWindowsLoading();

        // Only the log message differs between the listed statuses. Every failure reports 0, and
        // success reports 1.
        if (data.isNetworkError || data.isHttpError)
        {
            long status = data.responseCode;
            switch (status)
            {
                case 401:
                    Debug.LogError("<api> - Can't create a new session at this moment");
                    action(0);
                    break;
                case 422:
                    Debug.LogError("<api> - Errors when creating the account");
                    action(0);
                    break;
                case 500:
                    Debug.LogError("<api> - Unexpected error in the server");
                    action(0);
                    break;
                default:
                    action(0);
                    break;
            }
        }
        else
        {
            Debug.Log("RESEND - Resend Email Confirmation Successful");
            action(1);
        }
    }


    // ##############################################################################################
    // ##############################################################################################
    // ##############################################################################################
    // ##############################################################################################
    // CALBENIX

    // ########################
    // ### PUT CALBENIX CODE (Ingresar Código) 

    public UnityWebRequest PUT_AddCalbenixCode_UWR(string code)
    {
        Debug.LogWarning("<api><code> = PUT_AddCalbenixCode_UWR");
        // As with the product code, this is remembered for ReviewCodeProduct in the sign-up path.
        lastSerial = code;

        urlAux = urlServer + "/parents/activate_calbenix";
        UnityWebRequest www = new UnityWebRequest(urlAux, "PUT");
        www.chunkedTransfer = false;

        // Same shape as the product-code request, but under the "calbenix_code" key; the code is
        // inserted unescaped and encoded as ASCII.
        string newCode = "{\"parent\":{\"calbenix_code\": \"" + code + "\"}}";

        if (newCode != null)
        {
            Debug.LogWarning("<api><code><json> - ACTIVE SERIAL - PUT: " + newCode);
            byte[] postBytes = Encoding.ASCII.GetBytes(newCode);
            www.uploadHandler = new UploadHandlerRaw(postBytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader("Content-Type", "application/json");
            www.SetRequestHeader("Authorization", "JWT " + GetJWT());
        }

        return www;
    }

    /// <summary>
    /// Uses the same result codes and 422 handling as WaitForRequest_ActiveSerial_UWR. On success
    /// only calbenix_products is refreshed, before the same sign-up handling.
    /// </summary>
    public IEnumerator WaitForRequest_AddCalbenixCode_UWR(CASE_ACTIVATION case_act, UnityWebRequest data, System.Action<int> action)
    {
        Debug.Log("<api><code> - WaitForRequest_AddCalbenixCode_UWR");
        yield return data.SendWebRequest();
        UIViewsController.instance.HideWindowsLoading();

        if (data.isNetworkError || data.isHttpError)
        {
            long status = data.responseCode;

            switch (status)
            {
                case 422:
                    // The flags are evaluated in the same order as for product codes, so invalid
                    // takes priority over in use and license active.
                    DoParse_Error(data.downloadHandler.text);
                    if (DataController.instance.api.codeInvalid)
                        action(11);
                    else if (DataController.instance.api.codeInUse)
                        action(12);
                    else if (DataController.instance.api.codeLicenseActive)
                        action(13);
                    else
                        action(0);
                    break;
                case 503:
                    action(503);
                    break;
                default:
                    action(0);
                    break;
            }
        }
        else
        {
            DoParse_AddCalbenixCode(data.downloadHandler.text);
            if (case_act.Equals(CASE_ACTIVATION.SIGN_UP))
            {
                if (DataController.instance.parent != null)
                {
                    Debug.Log("<api><code><serial> - CASE SIGN UP " + lastSerial);
                    DataController.instance.parent.activated = true;
                    DataController.instance.parent.ReviewCodeProduct(lastSerial);
                }
            }
            action(2);
        }
    }

    /// <summary>
    /// Only calbenix_products is copied onto the current parent, which must not be null.
    /// </summary>
    public void DoParse_AddCalbenixCode(string textToParse)
    {
        Debug.Log("<api><user> = DoParse_CodeActives: " + textToParse);

        var parsedData = JSON.Parse(textToParse);
        // The User type is used here only as a container for calbenix_products. Other fields in
        // the reply are ignored.
        User newUser = JsonUtility.FromJson<User>(textToParse);

        DataController.instance.parent.calbenix_products = newUser.calbenix_products;
    }


    // CALBENIX
    // ##############################################################################################
    // ##############################################################################################
    // ##############################################################################################
    // ##############################################################################################

    public UnityWebRequest GET_CheckEmail_UWR(string uEmail)
    {
        // A null or empty e-mail is appended unchanged, giving "check?email=" with nothing after
        // it. Any other value is URL-escaped, so characters such as + and @ are sent as percent
        // codes instead of being misread in the query.
        urlAux = urlServer + "/users/check?email=" + (string.IsNullOrEmpty(uEmail) ? uEmail : UnityWebRequest.EscapeURL(uEmail));

        UnityWebRequest www = new UnityWebRequest(urlAux, "GET");

        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");

        return www;
    }

    /// <summary>
    /// Reports 1 if the server says the e-mail exists and 2 if it does not. A 401, 422 or 500
    /// reports 0 and 503 reports 503; other errors report 0.
    /// </summary>
    public IEnumerator WaitForRequest_CheckEmail_UWR(UnityWebRequest data, System.Action<int> action)
    {
        yield return data.SendWebRequest();

        if (loader)
            UIViewsController.instance.HideWindowsLoading();

        if (data.isNetworkError || data.isHttpError)
        {
            Debug.LogError("<api><signup> - There was an error sending request: " + data.error + " " + data.responseCode);
            long status = data.responseCode;
            switch (status)
            {
                case 401:
                case 422:
                case 500:
                    action(0);
                    break;
                case 503:
                    action(503);
                    break;
                default:
                    action(0);
                    break;
            }
        }
        else
        {
            // exists is read with AsBool, so a missing key reads as false and reports 2.
            var jsonData = JSON.Parse(data.downloadHandler.text);

            if (jsonData["exists"].AsBool)
                action(1);
            else
                action(2);
        }
    }
}
