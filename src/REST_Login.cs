/*
 * Talks to the account endpoints of the REST server (login, user details, logout and password
 * reset) and turns the results into the shared user record held by DataController. Each request is
 * built by one method and sent by a coroutine that maps the HTTP outcome onto a callback code or
 * ActionResult, so a builder must be paired with its matching WaitForRequest coroutine. On success
 * the parse methods replace DataController.instance.user. RefreshDataTypeUser then decides, from
 * the account type stored on the device, whether this is a new user. It copies the user into the
 * parent or school record and, for a new user, wipes the local data before saving.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class REST_Login : REST
{
    //login
    public string typeUser;
    /// <summary>
    /// Static, so the result of ReviewUsersIds is shared by every instance and keeps its last value
    /// until it is reassigned.
    /// </summary>
    public static bool newUserById = false;
    public static bool newUserByEmail = false;
    /// <summary>
    /// Account type read from PlayerPrefs "USER_TYPE" by RefreshDataTypeUser before ReviewUsersIds
    /// compares it with "PARENT" or "SCHOOL".
    /// </summary>
    public string oldTypeUser;
    /// <summary>
    /// Scratch URL reused by every request builder, so it only holds the most recently built
    /// endpoint.
    /// </summary>
    string urlAux;

    /// <summary>
    /// Static flag any code can set to have the loading window hidden on this component's next
    /// Update; Update clears it after hiding.
    /// </summary>
    public static bool disableLoader;
    /// <summary>
    /// Set by UnifiedLogin to the opposite of the parsed user's confirmed flag, whether or not the
    /// login then succeeds.
    /// </summary>
    public static bool needConfirmAccount = false;
    public static bool needActivedAccount = false;

    void Update()
    {
        if (disableLoader)
        {
            UIViewsController.instance.HideWindowsLoading();
            disableLoader = false;
        }
    }

    #region SIGN IN GET DETAILS

    /// <summary>
    /// Builds, but does not send, an authenticated GET for the current user's details. The loading
    /// window is shown only when loader is set and it is not already displayed, so repeated calls
    /// do not stack it. The token from GetJWT is kept in jwtAux and sent as "JWT &lt;token&gt;" in
    /// the Authorization header.
    /// </summary>
    public UnityWebRequest GET_GetDetailsUser_UWR()
    {
        if (loader && !UIViewsController.instance.displayedWindowsLoading)
        {
            UIViewsController.instance.DisplayWindowsLoading();
        }

        urlAux = urlServer + "/users/details";
        UnityWebRequest webRequest = new UnityWebRequest(urlAux, "GET");
        webRequest.chunkedTransfer = false;
        jwtAux = GetJWT();
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Authorization", "JWT " + jwtAux);
        return webRequest;
    }

    /// <summary>
    /// Sends a request built by GET_GetDetailsUser_UWR and reports through action. The codes are 1
    /// for success, 10 for a 401 flagged as an expired session, 0 for any other 401 or unlisted
    /// error, 20 for 500 and 503 for maintenance. Success parses the body into
    /// DataController.instance.user before the callback runs.
    /// </summary>
    public IEnumerator WaitForRequest_GetDetailsUser_UWR(UnityWebRequest data, Action<int> action)
    {
        yield return data.SendWebRequest();

        if (loader)
        {
            UIViewsController.instance.HideWindowsLoading();
        }

        if (data.isNetworkError || data.isHttpError)
        {
            code = data.responseCode;
            switch (code)
            {
                case 401: //Session Expired or invalid token ('Authorization')
                    Debug.LogError("<api><user> GET DETAILS USER - Token problem");
                    // DoParse_Error runs before the check below, because the sessionExpired flag
                    // it tests decides between code 10 and code 0.
                    DoParse_Error(data.downloadHandler.text);
                    if (DataController.instance.api.sessionExpired)
                    {
                        action(10);
                    }
                    else
                    {
                        action(0);
                    }
                    yield break;
                case 500: //Unexpected server error
                    Debug.LogError("<api><user> GET DETAILS USER - Unexpected server error");
                    DoParse_Error(data.downloadHandler.text);
                    action(20);
                    yield break;
                case 503: // Server in Maintenance
                    Debug.LogError("<api><user> GET DETAILS USER - Maintenance");
                    action(503);
                    yield break;
                default:
                    action(0);
                    yield break;
            }
        }

        // The body is parsed before action(1), so the callback already sees the refreshed user.
        DoParse_DetailsUser(data.downloadHandler.text);
        action(1);
    }

    #endregion

    #region SIGN IN UNIFIED

    /// <summary>
    /// Builds the login POST with a body of the form {"auth":{"email":...,"password":...}}. The
    /// body is UTF-8 encoded, and a buffer download handler is attached so the coroutine can read
    /// the JWT response.
    /// </summary>
    UnityWebRequest POST_Login_UWR(string userEmail, string userPassword)
    {
        ReviewWindowsLoader();
        urlAux = urlServer + "/users/login/";

        UnityWebRequest webRequest = new UnityWebRequest(urlAux, "POST");
        webRequest.chunkedTransfer = false;

        LoginListRequest login = new LoginListRequest();
        login.email = userEmail;
        login.password = userPassword;
        string json = JsonUtility.ToJson(login);

        // The serialized credentials are wrapped under an "auth" key by string concatenation,
        // since JsonUtility cannot emit an outer key on its own.
        json = "{\"auth\":" + json + "}";

        if (json != null)
        {
            byte[] jsonToSend = new UTF8Encoding().GetBytes(json);
            webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
            webRequest.downloadHandler = new DownloadHandlerBuffer();
            webRequest.SetRequestHeader("Content-Type", "application/json");
            Debug.LogWarning("<api><user> - JSON LOGIN DATA prepared");
        }

        return webRequest;
    }

    /// <summary>
    /// Builds and sends the login, maps HTTP errors onto ActionResult values and, on success,
    /// parses the user and grades the account. A 404 means a bad email or password. A 401 yields
    /// SessionCapacityFull only when DoParse_Error sets sessionCapacityFull, and UnknownError
    /// otherwise.
    /// </summary>
    public IEnumerator UnifiedLogin(string user, string userPassword, Action<ActionResult> action)
    {
        UnityWebRequest data = POST_Login_UWR(user, userPassword);
        yield return data.SendWebRequest();

        if (loader)
        {
            UIViewsController.instance.HideWindowsLoading();
        }

        if (data.isNetworkError || data.isHttpError)
        {

            code = data.responseCode;
            switch (code)
            {
                case 401: // Unauthorized

                    DoParse_Error(data.downloadHandler.text);

                    if (DataController.instance.api.sessionCapacityFull)
                    {   //Exceeded session capacity
                        action(ActionResult.SessionCapacityFull);
                    }
                    else
                    {
                        action(ActionResult.UnknownError);
                    }
                    yield break;
                case 404: // Invalid Email or Password
                    action(ActionResult.AuthenticationError);
                    yield break;
                case 500:
                    action(ActionResult.UnknownError);
                    yield break;
                case 503: //Server Maintenance
                    action(ActionResult.Maintenance);
                    yield break;
                default:
                    action(ActionResult.UnknownError);
                    yield break;
            }
        }

        DoParse_Login(data.downloadHandler.text);

        // The confirmation flag is recorded before the account-type checks, so it is set even when
        // those checks end in an error or an expired license.
        if (DataController.instance.user.confirmed)
        {
            needConfirmAccount = false;
        }
        else
        {
            needConfirmAccount = true;
        }

        // The comparison is exact and case-sensitive, so a type of "parent" or "PARENT" falls
        // through to the final UnknownError branch.
        if (DataController.instance.user.typeUser.Equals("Parent"))
        {
            // For a Parent inside the license period the outcome is: activated and confirmed gives
            // Success, activated but unconfirmed gives NeedsConfirmation, and not activated gives
            // AccountNeedsActivation.
            if (DataController.instance.user.InTimeLicense())
            {
                if (DataController.instance.user.activated)
                {
                    Debug.LogWarning("<api><user> - Account activated");
                    if (DataController.instance.user.confirmed)
                    {
                        action(ActionResult.Success);
                    }
                    else
                    {
                        action(ActionResult.NeedsConfirmation);
                    }
                }
                else
                {
                    Debug.LogWarning("<api><user> - Account need actived (Display view actived)");
                    action(ActionResult.AccountNeedsActivation);
                }
            }
            else
            {
                // An expired license shows the expiry message and sets LOGED_USER to 0 in
                // PlayerPrefs. This branch passes no ActionResult to action.
                UIViewsController.instance.DisplayWindowsMessage("msg_expires_license", "");
                PlayerPrefs.SetInt("LOGED_USER", 0);
            }
        }
        else if (DataController.instance.user.typeUser.Equals("School"))
        {
            // School accounts are graded on the license period and activation only; the confirmed
            // flag is not checked for them.
            if (DataController.instance.user.InTimeLicense())
            {
                if (DataController.instance.user.activated)
                {
                    Debug.LogWarning("<api><user> - Account Unique activated");
                    action(ActionResult.Success);
                }
                else
                {
                    Debug.LogError("<api><user> - Account not actived ");
                    action(ActionResult.UnknownError);
                }
            }
            else
            {
                UIViewsController.instance.DisplayWindowsMessage("msg_expires_license", "");
                PlayerPrefs.SetInt("LOGED_USER", 0);
            }
        }
        else
        {
            Debug.LogError("<api> - UNKNOW");
            action(ActionResult.UnknownError);
        }
    }
    #endregion

    #region PARSES
    /// <summary>
    /// Replaces DataController.instance.user with the user from a login response, and only when the
    /// "jwt" value is non-empty; otherwise the current user is left as it is. The nested object is
    /// deserialized first. The preference, account-type, license and app fields are then read
    /// explicitly from their JSON paths, overwriting whatever the deserializer set.
    /// </summary>
    public void DoParse_Login(string textToParse)
    {
        Debug.Log("<api><user> = DoParse_Login");
        var root = JSON.Parse(textToParse);

        if (root["jwt"].Value != "")
        {
            User newUser = NotSoSimpleJSON.Parse<User>(root["user"].ToString());
            // A response without visited experiences gets an empty list, so later code can add to
            // it without a null check.
            if(newUser.visited_experiences == null)
            {
                newUser.visited_experiences = new List<string>();
            }

            newUser.jwt = root["jwt"].Value;

            //preferences
            newUser.locale = root["user"]["preferences"]["locale"].Value;
            newUser.locale2 = root["user"]["preferences"]["locale2"].Value;
            // The preference flags arrive as strings and are converted with GetBooleanValue from
            // the base class.
            newUser.marketingEmails = GetBooleanValue(root["user"]["preferences"]["receive_marketing_emails"].Value);
            newUser.weeklyReports = GetBooleanValue(root["user"]["preferences"]["receive_weekly_reports"].Value);

            newUser.typeUser = root["user"]["account_type"].Value;
            newUser.confirmedAt = root["user"]["confirmed_at"].Value;

            newUser.licenseType = root["user"]["license_type"].Value;
            newUser.licenseExpiryDate = root["user"]["license_expiry_date"].Value;

            newUser.childrenCount = root["user"]["children_count"].AsInt;
            newUser.app_role = root["user"]["app_role"].Value;
            newUser.app_country = root["user"]["app_country"].Value;

            DataController.instance.user = newUser;

            // This must follow the assignment above, because it derives the app type from the
            // user's license now stored on DataController.
            DataController.instance.SetAppTypeByLicense();
        }
    }

    /// <summary>
    /// Parses a details response, whose fields sit at the root rather than under "user" as in the
    /// login response. The record is rebuilt with JsonUtility and then patched from the nested
    /// preferences and the renamed keys, so those fields come from the explicit reads. The
    /// resulting object replaces DataController.instance.user entirely.
    /// </summary>
    public void DoParse_DetailsUser(string textToParse)
    {
        Debug.Log("<api><user> = DoParse_DetailsUser \n" + textToParse);
        var root = JSON.Parse(textToParse);

        // A placeholder User is created when none exists, but the assignment further down replaces
        // it with userJson in every case.
        if (DataController.instance.user == null)
        {
            DataController.instance.user = new User();
        }

        User userJson = JsonUtility.FromJson<User>(textToParse);

        //preferences
        userJson.locale = root["preferences"]["locale"].Value;
        userJson.locale2 = root["preferences"]["locale2"].Value;
        userJson.marketingEmails = GetBooleanValue(root["preferences"]["receive_marketing_emails"].Value);
        userJson.weeklyReports = GetBooleanValue(root["preferences"]["receive_weekly_reports"].Value);

        userJson.typeUser = root["account_type"].Value;
        userJson.confirmedAt = root["confirmed_at"].Value;

        userJson.licenseType = root["license_type"].Value;
        userJson.licenseExpiryDate = root["license_expiry_date"].Value;
        userJson.childrenCount = root["children_count"].AsInt;
        userJson.app_role = root["app_role"].Value;
        userJson.app_country = root["app_country"].Value;

        DataController.instance.user = userJson;

        DataController.instance.SetAppTypeByLicense();
    }

    #endregion

    #region LOGOUT

    /// <summary>
    /// Create logout request to server
    /// </summary>
    /// <returns>DELETE webRequest</returns>
    public UnityWebRequest DELETE_Logout_UWR()
    {
        // The token is added as "JWT <token>" in the header so the server can identify which
        // session to delete; no body is attached.
        urlAux = urlServer + "/users/logout";
        UnityWebRequest webRequest = new UnityWebRequest(urlAux, "DELETE");
        webRequest.chunkedTransfer = false;
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("Authorization", "JWT " + GetJWT());
        return webRequest;
    }

    /// <summary>
    /// Callback codes: 1 means the session was deleted and 0 means failure, a 404 included.
    /// </summary>
    public IEnumerator WaitForRequest_Logout_UWR(UnityWebRequest data, Action<int> action)
    {
        // Every HTTP or network error, whatever its status code, reaches action(0), so callers
        // cannot tell those errors apart from this callback.
        yield return data.SendWebRequest();

        if (loader)
        {
            UIViewsController.instance.HideWindowsLoading();
        }

        if (data.isNetworkError || data.isHttpError)
        {

            code = data.responseCode;

            switch (code)
            {
                case 401: // Unauthorized
                    action(0);
                    yield break;
                case 404: // Not Found
                case 422: // Unprocessable entity
                    action(0);
                    yield break;
                case 500:
                    action(0);
                    yield break;
                default:
                    action(0);
                    yield break;
            }
        }
        else
        {

            Debug.Log("<api><user> - LOGOUT - Session deleted succesfully");
            action(1);
        }
    }

    #endregion

    #region RECOVERY PASSWORD

    /// <summary>
    /// Builds the password reset POST with the body {"user":{"email":...}}. It is encoded as ASCII,
    /// unlike the login body, which uses UTF-8.
    /// </summary>
    public UnityWebRequest POST_RecoveryPassword_UWR(string emailAccount)
    {
        urlAux = urlServer + "/users/reset_password";

        UnityWebRequest webRequest = new UnityWebRequest(urlAux, "POST");
        webRequest.chunkedTransfer = false;

        ResetPasswordRequest login = new ResetPasswordRequest();
        login.email = emailAccount;
        string json = JsonUtility.ToJson(login);
        json = "{\"user\":" + json + "}";

        if (json != null)
        {
            byte[] jsonToSend = new ASCIIEncoding().GetBytes(json);
            webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
            webRequest.downloadHandler = new DownloadHandlerBuffer();
            webRequest.SetRequestHeader("Content-Type", "application/json");
            Debug.Log("<api><user> - JSON PASSWORD RECOVER, - POST: " + json);
        }

        return webRequest;
    }

    /// <summary>
    /// Hides the loading window unconditionally, even when loader is off, then reports 1 on success
    /// and 0 on any error. The response code is stored in code for callers that need detail.
    /// </summary>
    public IEnumerator WaitForRequest_RecoveryPassword_UWR(UnityWebRequest data, Action<int> action)
    {
        yield return data.SendWebRequest();
        UIViewsController.instance.HideWindowsLoading();
        if (data.isNetworkError || data.isHttpError)
        {
            code = data.responseCode;
            Debug.Log("<api><user> - There was an error sending request: " + data.error);
            action(0);
        }
        else
        {
            Debug.Log("<api><user> - RecoveryPassword Successful " + data.downloadHandler.text);
            action(1);
        }
    }
    #endregion

    #region VERIFY RECORDS
    /// <summary>
    /// Sets newUserById from the account type stored on the device. With no stored type, or with
    /// "PARENT", the user is always treated as new. With "SCHOOL" the user is new unless the saved
    /// school account and the current user have the same id. For example, ids "a1" and "a1" give
    /// false, and "a1" against "b2" gives true. Any other stored type leaves the static flag at its
    /// previous value.
    /// </summary>
    public void ReviewUsersIds()
    {
        if (!string.IsNullOrEmpty(oldTypeUser))
        {
            Debug.Log("<user> = ReviewUserIds - Old type user in device " + oldTypeUser);
            if (oldTypeUser.Equals("PARENT"))
            {
                newUserById = true;
            }
            else if (oldTypeUser.Equals("SCHOOL"))
            {
                if (DataController.instance.schoolUniqueAccount != null)
                {
                    if (!string.IsNullOrEmpty(DataController.instance.schoolUniqueAccount.id))
                    { //verificar si es el mismo ID
                        if (DataController.instance.user != null)
                        {
                            // A missing current user counts as a different user, which is why the
                            // null check comes before the id comparison.
                            newUserById = !DataController.instance.schoolUniqueAccount.id.Equals(DataController.instance.user.id);
                        }
                        else
                        {
                            newUserById = true;
                        }
                    }
                    else
                    {
                        newUserById = true;
                    }
                }
                else
                {
                    newUserById = true;
                }
            }
            Debug.Log("<user> = ReviewUserIds - New user: " + newUserById.ToString());
        }
        else
        {
            Debug.Log("<user> = ReviewUserIds - First New User");
            newUserById = true;
        }
    }
    /// <summary>
    /// Sets newUserByEmail by comparing newEmail with the email of the parent or school record,
    /// chosen by WelveLorInfo.USER_TYPE_APP. When that type is empty the flag is set to true. A
    /// type other than "PARENT" or "SCHOOL" leaves the flag unchanged.
    /// </summary>
    public void ReviewUsersEmails(string newEmail)
    {
        if (WelveLorInfo.USER_TYPE_APP != "")
        {
            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
            {
                newUserByEmail = DataController.instance.parent.email.Equals(newEmail);
            }
            else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
            {
                // string.Equals is used here, so a null email on either side compares without
                // throwing.
                newUserByEmail = string.Equals(DataController.instance.schoolUniqueAccount.email, newEmail);
            }
        }
        else
        {
            newUserByEmail = true;
        }
    }
    #endregion

    #region REFRESH DATA
    /// <summary>
    /// Runs after a successful login or details parse to move the user into the per-type record and
    /// persist it. The stored type must be read from PlayerPrefs first, because ReviewUsersIds
    /// depends on oldTypeUser. The method ends by forcing the COMPLETED app mode and calling
    /// SaveUserData on both paths.
    /// </summary>
    public void RefreshDataTypeUser()
    {
        Debug.LogWarning("<user> = RefreshDataTypeUser");
        oldTypeUser = PlayerPrefs.GetString("USER_TYPE");
        //types user.id
        ReviewUsersIds();
        DataController.sessionExpired = false;

        // This branch picks the target account from the server's account type. The other branch
        // uses the type stored in WelveLorInfo.
        if (!newUserById)
        {
            // The server value is upper-cased before comparison, so "Parent" and "PARENT" both
            // select the parent copy.
            if (DataController.instance.user.typeUser.ToUpper().Equals("PARENT"))
            {
                PutInfoParent();
            }
            else if (DataController.instance.user.typeUser.ToUpper().Equals("SCHOOL"))
            {
                PutInfoUniqueAccount();
            }
        }
        else if (newUserById)
        {
            // A new user starts with a fresh log object, and for parents an empty child list set
            // after the copy, so nothing from the previous account carries over.
            DataController.instance.logs = new ElvoNix.WelveLorLogs();

            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
            {
                PutInfoParent();
                DataController.instance.parent.childrens = new List<Children>();
            }
            else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
            {
                PutInfoUniqueAccount();
            }

            Debug.Log("<user> - New USER now deleted all files");

            // DeleteAllFiles is started as a coroutine and not awaited, so SaveUserData below is
            // called in this same frame.
            StartCoroutine(DataController.instance.DeleteAllFiles());

            PlayerPrefs.SetInt("SOUND_BACKGROUND", 0);
            // Background sound and the sight-word state are reset to their initial values for the
            // new user.
            PlayerPrefs.SetInt("SIGHT_WORD", (int)SIGHTWORD.NEW);
        }

        DataController.appMode = APPMODE.COMPLETED;
        PlayerPrefs.SetString("MODE_APP", "COMPLETED");

        DataController.instance.SaveUserData();
    }
    /// <summary>
    /// Copies the fields of DataController.instance.user into DataController.instance.parent. The
    /// token is copied only when non-empty, so a user object without one keeps the parent's stored
    /// token. The parent record must already exist, because none is created here.
    /// </summary>
    public void PutInfoParent()
    {
        Debug.Log("<user><parent> - PutInfoParent()");
        if (!string.IsNullOrEmpty(DataController.instance.user.jwt))
        {
            DataController.instance.parent.jwt = DataController.instance.user.jwt;
        }
        DataController.instance.parent.id = DataController.instance.user.id;
        DataController.instance.parent.name = DataController.instance.user.name;
        DataController.instance.parent.first_name = DataController.instance.user.first_name;
        DataController.instance.parent.last_name = DataController.instance.user.last_name;

        DataController.instance.parent.email = DataController.instance.user.email;
        DataController.instance.parent.pleiq_code = DataController.instance.user.pleiq_code;
        DataController.instance.parent.typeUser = DataController.instance.user.typeUser;
        DataController.instance.parent.confirmed = DataController.instance.user.confirmed;
        DataController.instance.parent.confirmedAt = DataController.instance.user.confirmedAt;
        DataController.instance.parent.activated = DataController.instance.user.activated;
        DataController.instance.parent.created_at = DataController.instance.user.created_at;
        DataController.instance.parent.updated_at = DataController.instance.user.updated_at;
        DataController.instance.parent.weeklyReports = DataController.instance.user.weeklyReports;
        DataController.instance.parent.marketingEmails = DataController.instance.user.marketingEmails;
        DataController.instance.parent.locale = DataController.instance.user.locale;
        DataController.instance.parent.locale2 = DataController.instance.user.locale2;
        DataController.instance.parent.licenseType = DataController.instance.user.licenseType;
        DataController.instance.parent.licenseExpiryDate = DataController.instance.user.licenseExpiryDate;
        DataController.instance.parent.expired = DataController.instance.user.expired;
        DataController.instance.parent.childrenCount = DataController.instance.user.childrenCount;

        // The visited_experiences list is assigned by reference, so the parent record and the user
        // share the same list object.
        DataController.instance.parent.visited_experiences = DataController.instance.user.visited_experiences;
        DataController.instance.parent.active_codes = DataController.instance.user.active_codes;
        DataController.instance.parent.inactive_codes = DataController.instance.user.inactive_codes;
        DataController.instance.parent.calbenix_products = DataController.instance.user.calbenix_products;
        DataController.instance.parent.app_role = DataController.instance.user.app_role;
        DataController.instance.parent.app_country = DataController.instance.user.app_country;
    }
    /// <summary>
    /// Copies the fields of DataController.instance.user into the school unique account, keeping
    /// the stored token when the user's is empty. It copies role, logo_url and bravefen_books
    /// instead of the experience, code, product and app fields that the parent copy takes.
    /// </summary>
    public void PutInfoUniqueAccount()
    {
        Debug.Log("<user><school> - PutInfoUniqueAccount()");
        if (!string.IsNullOrEmpty(DataController.instance.user.jwt))
        {
            DataController.instance.schoolUniqueAccount.jwt = DataController.instance.user.jwt;
        }

        DataController.instance.schoolUniqueAccount.id = DataController.instance.user.id;
        DataController.instance.schoolUniqueAccount.name = DataController.instance.user.name;
        DataController.instance.schoolUniqueAccount.first_name = DataController.instance.user.first_name;
        DataController.instance.schoolUniqueAccount.last_name = DataController.instance.user.last_name;

        DataController.instance.schoolUniqueAccount.email = DataController.instance.user.email;
        DataController.instance.schoolUniqueAccount.pleiq_code = DataController.instance.user.pleiq_code;
        DataController.instance.schoolUniqueAccount.typeUser = DataController.instance.user.typeUser;
        DataController.instance.schoolUniqueAccount.confirmed = DataController.instance.user.confirmed;
        DataController.instance.schoolUniqueAccount.confirmedAt = DataController.instance.user.confirmedAt;
        DataController.instance.schoolUniqueAccount.activated = DataController.instance.user.activated;
        DataController.instance.schoolUniqueAccount.created_at = DataController.instance.user.created_at;
        DataController.instance.schoolUniqueAccount.updated_at = DataController.instance.user.updated_at;
        DataController.instance.schoolUniqueAccount.weeklyReports = DataController.instance.user.weeklyReports;
        DataController.instance.schoolUniqueAccount.marketingEmails = DataController.instance.user.marketingEmails;
        DataController.instance.schoolUniqueAccount.locale = DataController.instance.user.locale;
        DataController.instance.schoolUniqueAccount.locale2 = DataController.instance.user.locale2;
        DataController.instance.schoolUniqueAccount.licenseType = DataController.instance.user.licenseType;
        DataController.instance.schoolUniqueAccount.licenseExpiryDate = DataController.instance.user.licenseExpiryDate;
        DataController.instance.schoolUniqueAccount.expired = DataController.instance.user.expired;
        DataController.instance.schoolUniqueAccount.childrenCount = DataController.instance.user.childrenCount;
        DataController.instance.schoolUniqueAccount.role = DataController.instance.user.role;
        DataController.instance.schoolUniqueAccount.logo_url = DataController.instance.user.logo_url;
        DataController.instance.schoolUniqueAccount.bravefen_books = DataController.instance.user.bravefen_books;
    }

    #endregion
}
