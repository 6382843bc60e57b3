// Account and onboarding jobs as the screens drive them: the Login scene's OnboardingLoginSignUp, the windows of
// UIViewsController and the parents' menu, against the server stand-in.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class AccountTests
{
    /// <summary>
    /// Every account made by Account and every sign-up here uses this password; a wrong one is made
    /// by prefixing it with "not-".
    /// </summary>
    const string Password = "secret123";

    /// <summary>The scenes loaded since OpenLogin started the app.</summary>
    static readonly System.Collections.Generic.List<string> Loaded = new System.Collections.Generic.List<string>();

    /// <summary>A fresh device (a new launch: the project's static state as new) started with no saved user, run to the Login scene; gives its screen.</summary>
    static OnboardingLoginSignUp OpenLogin(string language = null)
    {
        Play.FreshDevice("account");
        // LANGUAGE is stored before the first scene is built, and the language test later compares
        // DataController.lang with the same code (EN, ES or PT).
        if (language != null) PlayerPrefs.SetString("LANGUAGE", language);
        Loaded.Clear();
        // Wraps the builder so that each scene the app asks for is recorded in Loaded before it is
        // built.
        Host.SceneBuilder = name => { Loaded.Add(name); Scenes.Build(name); };
        Scenes.Build(Scenes.First);
        // Waits for Login to be the active scene, then runs one more frame before the screen is
        // looked up.
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");
        Host.Frame();
        return Object.FindObjectOfType<OnboardingLoginSignUp>();
    }

    /// <summary>An account made on the server (as on the web), with a running licence unless told otherwise (the server then
    /// gives it as expired), its e-mail confirmed unless told otherwise, and children.</summary>
    static string Account(bool confirmed = true, bool licensed = true, params string[] children)
    {
        // The GUID makes every call a new address, so the signup below never meets an existing
        // account.
        string email = "ana-" + Guid.NewGuid().ToString("N") + "@mail.example";
        // Signs up through the same endpoint the app uses and keeps the returned jwt, which the
        // child posts below send as their token.
        string token = (string)Run.Call("POST", "users/signup/", "{\"user\":{\"first_name\":\"Ana\",\"last_name\":\"Diaz\",\"email\":\"" + email +
            "\",\"password\":\"" + Password + "\",\"password_confirmation\":\"" + Password + "\",\"preferences\":{\"locale\":\"en\",\"locale2\":\"es\"}}}")["jwt"];
        // A licence for pleiq_home that runs one year from today;
        // LicenceWhoseDateHasPassedRefusesLogin later replaces it with one dated yesterday.
        if (licensed) Servers.Server.GrantLicence(email, "pleiq_home", DateTime.Today.AddYears(1));
        if (confirmed) Servers.Server.ConfirmEmail(email);
        // Each child is posted with age 5 and colour blue under the new account's token.
        foreach (var child in children) Run.Call("POST", "children", "{\"child\":{\"name\":\"" + child + "\",\"age\":5,\"color\":\"blue\"}}", token);
        return email;
    }

    /// <summary>The login view: "I want to use my resource", "log in", then the e-mail and password.</summary>
    static void LogIn(OnboardingLoginSignUp screen, string email, string password)
    {
        screen.rectButtonIWantUseResource.GetComponent<Button>().Tap();
        screen.rectButtonLoginAccount.GetComponent<Button>().Tap();
        // The two taps open the login form; two frames are run so it is shown before its fields
        // are typed into.
        Host.Run(2);
        screen.inputFieldLoginEmail.Type(email);
        screen.inputFieldLoginPassword.Type(password);
        screen.buttonLogin.GetComponent<Button>().Tap();
    }

    static int Sent(string request) => Servers.Server.Requests.ToArray().Count(r => r == request);

    /// <summary>
    /// The user file the app writes in its persistent data folder; the menu tests read it to see
    /// what the device keeps.
    /// </summary>
    static string SavedUser() => File.ReadAllText(Path.Combine(Application.persistentDataPath, "user_info.json"));

    [Fact]
    public void LoginSceneOffersTheStartChoices()
    {
        var screen = OpenLogin();

        // Intro, Loader, then Login: the scenes the launch passed through, in the order the
        // builder set in OpenLogin recorded them.
        Assert.Equal(new[] { "Intro", "Loader", "Login" }, Loaded);
        Assert.True(screen.contButtonsInitial.activeSelf);
        // The title is compared with the UI text for key login_log_0 in the current language, so
        // the check holds in any language.
        Assert.Equal(DataController.instance.GetTextUI("login_log_0"), screen.textTitle.text);
        screen.rectButtonIWantUseResource.GetComponent<Button>().Tap();
        Assert.False(screen.contButtonsInitial.activeSelf);
        Assert.True(screen.contButtonsIWantUseReource.activeSelf);
    }

    /// <summary>The texts the screen shows: its active texts and dropdown options.</summary>
    static string[] Shown() => Object.FindObjectsOfType<Text>().Select(t => t.text)
        .Concat(Object.FindObjectsOfType<TMPro.TMP_Text>().Select(t => t.text))
        .Concat(Object.FindObjectsOfType<Dropdown>().SelectMany(d => d.options.Select(o => o.text))).ToArray();

    [Fact]
    public void LoginAndTrialScreensFindTheirTextsInEachLanguage()
    {
        foreach (var language in new[] { "EN", "ES", "PT" })
        {
            // Each language runs on its own fresh device, so one language's screens never carry
            // into the next.
            var screen = OpenLogin(language);
            var shown = Shown().ToList();
            screen.rectButtonIWantUseResource.GetComponent<Button>().Tap();
            // The "use my resource" view is opened and one frame run, so its texts join the list.
            Host.Frame();
            shown.AddRange(Shown());
            // Back to the first choices, then the free trial, which opens Main; 30 frames let Main
            // fill in before its texts are read.
            screen.buttonBack.GetComponent<Button>().Tap();
            screen.rectButtonFreeResource.GetComponent<Button>().Tap();
            Run.Until(() => SceneManager.GetActiveScene().name == "Main");
            Host.Run(30);
            shown.AddRange(Shown());

            Assert.Equal(language, DataController.lang.ToString());
            // Null texts are skipped; no text gathered from the three screens may hold the "<NF ["
            // marker.
            Assert.DoesNotContain(shown, t => t != null && t.Contains("<NF ["));
        }
    }

    [Fact]
    public void FreeTrialOpensMainWithALocalTrialParentAndSavesNothing()
    {
        var screen = OpenLogin();

        screen.rectButtonFreeResource.GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        Host.Run(30);

        // The trial is stored as MODE_APP TRIAL while LOGED_USER stays 0: a trial is not a login.
        Assert.Equal("TRIAL", PlayerPrefs.GetString("MODE_APP"));
        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
        Assert.True(DataController.instance.InTrialdMode());
        Assert.Equal("Trial", DataController.instance.parent.name);
        Assert.Single(DataController.instance.parent.childrens);
        // No user file is written for the local trial parent.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "user_info.json")));
    }

    [Fact]
    public void LogInDownloadsTheChildrenAndGoesToMain()
    {
        var screen = OpenLogin();
        // A confirmed, licensed account with one child, Tomas, whose name must later reach the
        // saved user file.
        string email = Account(true, true, "Tomas");

        // A wrong password for a known e-mail is refused as such: the e-mail marked right, the password wrong.
        LogIn(screen, email, "not-" + Password);
        // Reads the colour of a field's Border image, which the screen sets green for a field it
        // accepts and red for one it refuses.
        Color Border(InputField field) => field.transform.Find("Border").GetComponent<Image>().color;
        // Waits for the refusal to come back and turn the password border red.
        Run.Until(() => Border(screen.inputFieldLoginPassword) == WelveLorInfo.red.color);
        Assert.Equal(WelveLorInfo.green.color, Border(screen.inputFieldLoginEmail));
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));

        // Only the password is retyped; the e-mail typed by LogIn is still in its field.
        screen.inputFieldLoginPassword.Type(Password);
        screen.buttonLogin.GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");

        // A parent login is stored as LOGED_USER 1, USER_TYPE PARENT and MODE_APP COMPLETED.
        Assert.Equal(1, PlayerPrefs.GetInt("LOGED_USER"));
        Assert.Equal("PARENT", PlayerPrefs.GetString("USER_TYPE"));
        Assert.Equal("COMPLETED", PlayerPrefs.GetString("MODE_APP"));
        // The saved file holding both the e-mail and the child's name shows the children were
        // downloaded.
        string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "user_info.json"));
        Assert.Contains(email, saved);
        Assert.Contains("Tomas", saved);
    }

    [Fact]
    public void SignUpAddsTheChildThenTheCodeIsRefused()
    {
        var screen = OpenLogin();
        // An address with no account yet, so the sign-up creates a new user on the server.
        string email = "new-" + Guid.NewGuid().ToString("N") + "@mail.example";
        screen.rectButtonIWantUseResource.GetComponent<Button>().Tap();
        screen.rectButtonCreateAccount.GetComponent<Button>().Tap();
        Host.Run(2);

        // Step 1: name, e-mail twice, password.
        screen.inputFielSignUpName.Type("Ana Diaz");
        screen.inputFielSignUpEmail.Type(email);
        screen.inputFielSignUpEmailConfirmation.Type(email);
        screen.inputFielSignUpPassword.Type(Password);
        screen.buttonContinue.GetComponent<Button>().Tap();
        // The form's container being hidden is the sign that step 1 was accepted.
        Run.Until(() => !screen.contInputFieldsSignUp.activeSelf);
        // Step 2: the role; going on without one stays on this step.
        screen.buttonContinue.GetComponent<Button>().Tap();
        // Continue with no role chosen: 60 frames later the role options are still shown.
        Host.Run(60);
        Assert.True(screen.contRoleOptions.activeSelf);
        // The first role, which the test later finds saved as representative in
        // ROLE_PROFILE_SIGNUP.
        screen.roles[0].GetComponent<Button>().Tap();
        screen.buttonContinue.GetComponent<Button>().Tap();
        Run.Until(() => !screen.contRoleOptions.activeSelf);
        // Step 3: the child.
        screen.inputFieldStudentName.Type("Tomas");
        screen.inputFieldStudentAge.Type("5");
        screen.buttonContinue.GetComponent<Button>().Tap();
        Run.Until(() => !screen.contProfileStudent.activeSelf);
        // Step 4: a product code, which the server refuses.
        var code = screen.uICodeActivation;
        // Each part of the code goes into its own input field of the activation control.
        foreach (var (part, text) in new[] { (code.part1, "CXA"), (code.part2, "123"), (code.part3, "456") })
            part.inputField.Type(text);
        screen.buttonContinue.GetComponent<Button>().Tap();
        // The refusal shows as the ui_error_code_invalid text in the shared message bar.
        Run.Until(() => UIViewsController.instance.textbarMsg.text == DataController.instance.GetTextUI("ui_error_code_invalid"));

        // The screen stays on the code step and no login is stored, although account, role and
        // child already reached the server.
        Assert.True(screen.contCodeActivation.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
        Assert.Equal("representative", PlayerPrefs.GetString("ROLE_PROFILE_SIGNUP"));
        // Logging in straight to the server shows the account exists but is not activated, as no
        // code was accepted.
        var account = Run.Call("POST", "users/login/", "{\"auth\":{\"email\":\"" + email + "\",\"password\":\"" + Password + "\"}}");
        Assert.False((bool)account["user"]["activated"]);
        // The child from step 3 is the account's only child on the server, and its server id is
        // the one kept as CHILD_SET.
        var children = Run.Call("GET", "children", token: (string)account["jwt"]).AsArray();
        Assert.Equal("Tomas", (string)Assert.Single(children)["name"]);
        Assert.Equal((string)children[0]["id"], PlayerPrefs.GetString("CHILD_SET"));
    }

    [Fact]
    public void UnconfirmedAccountLogsInToTheConfirmationViewThatResendsTwiceAtMost()
    {
        var screen = OpenLogin();
        // The e-mail is left unconfirmed; the account is still licensed and has a child.
        string email = Account(false, true, "Tomas");
        int resent = Sent("POST /users/resend_confirmation_email");

        LogIn(screen, email, Password);
        // The login itself goes through (LOGED_USER 1), but the screen shows the confirmation
        // title instead of leaving for Main.
        Run.Until(() => screen.textTitle.text == DataController.instance.GetTextUI("ui_email_confirmation_confirm_account"));
        Assert.Equal(1, PlayerPrefs.GetInt("LOGED_USER"));
        for (int tap = 1; tap <= 2; tap++)
        {
            // Each of the first two taps must add one resend request; waiting on the count shows
            // each one arrived.
            screen.rectButtonConfirmationEmail.GetComponent<Button>().Tap();
            Run.Until(() => Sent("POST /users/resend_confirmation_email") == resent + tap);
        }
        // A third tap, with the app run before and after it, adds nothing: the count stays two
        // above the start.
        Run.For(3);
        screen.rectButtonConfirmationEmail.GetComponent<Button>().Tap();
        Run.For(3);
        Assert.Equal(resent + 2, Sent("POST /users/resend_confirmation_email"));

        // Continue still leads to Main with the e-mail unconfirmed.
        screen.rectButtonContinueEmail.GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
    }

    [Fact]
    public void RecoverPasswordSendsTheResetForAKnownEmailOnly()
    {
        var screen = OpenLogin();
        string email = Account();
        var views = UIViewsController.instance;
        // The count before, so only this test's reset requests are checked.
        int resets = Sent("POST /users/reset_password");
        screen.rectButtonIWantUseResource.GetComponent<Button>().Tap();
        screen.rectButtonLoginAccount.GetComponent<Button>().Tap();
        Host.Run(2);
        // The forgot-password text is a button that opens the recovery fields of
        // UIViewsController.
        screen.contTextForgetPassword.GetComponent<Button>().Tap();

        views.inputEmailRecovery.Type("nobody-" + Guid.NewGuid().ToString("N") + "@mail.example");
        views.buttonRecoverPassword.Tap();
        // An address with no account brings the ui_error_unauthorized message.
        Run.Until(() => views.textbarMsg.text == DataController.instance.GetTextUI("ui_error_unauthorized"));
        views.inputEmailRecovery.Type(email);
        views.buttonRecoverPassword.Tap();
        // The known address is accepted, which the test sees as the field being cleared.
        Run.Until(() => views.inputEmailRecovery.text == "");

        // One reset request in all for the two tries.
        Assert.Equal(resets + 1, Sent("POST /users/reset_password"));
    }

    [Fact]
    public void OpenBookLinkPrefillsSignUpOrLogin()
    {
        string newEmail = "link-" + Guid.NewGuid().ToString("N") + "@mail.example";
        // Set before the app starts, as if the app was opened by this link; it carries e-mail,
        // name, book, code and child.
        Application.absoluteURL = "app://openbook?email=" + newEmail + "&name=Ana%20Diaz&book=bn3&code=CXA-123-456&child=Tomas";
        // The finally puts absoluteURL back to empty, so later tests do not start as if opened by
        // the link.
        try
        {
            // Opened by the link with an e-mail that has no account: the sign-up view, prefilled.
            var screen = OpenLogin();
            Run.Until(() => screen.inputFielSignUpEmail.text == newEmail);
            Assert.Equal(newEmail, screen.inputFielSignUpEmailConfirmation.text);
            // The prefilled name keeps a trailing space, which is checked as it is.
            Assert.Equal("Ana Diaz ", screen.inputFielSignUpName.text);
            // The link's code CXA-123-456 lands split on its dashes: CXA in the first part, 456 in
            // the third.
            Assert.Equal("CXA", screen.uICodeActivation.part1.inputField.text);
            Assert.Equal("456", screen.uICodeActivation.part3.inputField.text);
            Assert.Equal("Tomas", screen.inputFieldStudentName.text);
            // Its continue, once the name is confirmed and a password typed, leaves the form for the role step.
            screen.inputFielSignUpName.Type("Ana Diaz");
            screen.inputFielSignUpPassword.Type(Password);
            screen.buttonContinue.GetComponent<Button>().Tap();
            Run.Until(() => !screen.contInputFieldsSignUp.activeSelf);

            // A link for an existing account while the screen is shown: the login view with its e-mail.
            string email = Account();
            // A second link, this time arriving while the app runs rather than at start.
            Host.OpenDeepLink("app://openbook?email=" + email + "&book=bn3");
            Run.Until(() => screen.inputFieldLoginEmail.text == email);
            Assert.True(screen.contInputFieldsLogin.activeSelf);
        }
        finally { Application.absoluteURL = ""; }
    }

    [Fact]
    public void LogOutEndsTheSessionAndForgetsTheAccount()
    {
        // Starts with a parent in Main and opens the parents' menu; ParentDevice then gives that
        // parent's e-mail, token and child.
        Extra.ParentInMain();
        ParentDevice.OpenMenu();

        // The menu's LOGOUT row.
        ParentDevice.Row(TYPE_FUCTION_ACCOUT.LOGOUT).GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");

        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
        // The parent's e-mail is gone from the saved user file.
        Assert.DoesNotContain(ParentDevice.Email, SavedUser());
        // The old token now gets session_expired from the server, so the logout ended the session
        // there too.
        Assert.Equal("session_expired", (string)Run.Call("GET", "users/details", token: ParentDevice.Token)["errors"]["api"][0]);
    }

    [Fact]
    public void ExpiredSessionInMainSendsBackToLogin()
    {
        Extra.ParentInMain();
        ParentDevice.OpenMenu();
        // The session ends on the server (e.g. the account logged out on another device).
        Run.Call("DELETE", "users/logout", token: ParentDevice.Token);

        // The SYNCHRO row makes the app use the ended session; the test expects that to take it
        // back to Login.
        ParentDevice.Row(TYPE_FUCTION_ACCOUT.SYNCHRO).GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");

        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
        // PRE_LOGIN_USER is cleared as well as LOGED_USER.
        Assert.Equal(0, PlayerPrefs.GetInt("PRE_LOGIN_USER"));
        Assert.DoesNotContain(ParentDevice.Email, SavedUser());
    }

    [Fact]
    public void DeleteAccountOpensItsWebPage()
    {
        Extra.ParentInMain();
        // The menu never lists the delete row (UIMenuAccountSection.BuildSection hides it); a row of the menu's prefab with that
        // function, tapped.
        var row = Object.Instantiate(Object.FindObjectOfType<UIMenuWindows>().uIMenuAccountSection.objItemNormal).GetComponent<UIItemAccountNormal>();
        row.typeItem = TYPE_FUCTION_ACCOUT.ELIMINATE;
        // The count before the tap, so only URLs opened by this tap are compared.
        int opened = Host.OpenedURLs.Count;
        row.GetComponent<Button>().Tap();

        // Exactly one URL, carrying lang=en for the app's language.
        Assert.Equal(new[] { "https://app.learnapp.example/delete?lang=en" }, Host.OpenedURLs.Skip(opened));
    }

    [Fact]
    public void ShelfCodeWindowRefusesTheCodeAndLinksToTheStore()
    {
        // Its own fresh device with a parent in Main, then the shelf.
        Play.FreshDevice("shelf-code");
        Play.ParentInMain();
        Extra.Shelf();
        var ui = Object.FindObjectOfType<UIController>();
        // The cover of book TLN1 opens the shelf grid's code activation window.
        Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == "TLN1").GetComponent<Button>().Tap();
        Host.Run(30);
        var window = ui.gridShelf.uIWindowsCodeActivation;
        // The count before, so the check below sees only this activation.
        int sent = Sent("PUT /parents/activate");

        var code = window.uICodeActivation;
        foreach (var (part, text) in new[] { (code.part1, "TLN"), (code.part2, "123"), (code.part3, "456") })
            part.inputField.Type(text);
        window.button.GetComponent<Button>().Tap();
        Run.Until(() => UIViewsController.instance.textbarMsg.text == DataController.instance.GetTextUI("ui_error_code_invalid"));
        // One activation request was sent, so the refusal came from the server.
        Assert.Equal(sent + 1, Sent("PUT /parents/activate"));
        // The window's loader is hidden again after the refusal.
        Assert.False(window.loader.activeSelf);
        // The book's licence stays NEVER_USED.
        Assert.Equal(STATUS_LICENSE.NEVER_USED, DataController.instance.parent.GetStatusLicenseBook("TLN1"));

        // Buy the book, or renew its code.
        int opened = Host.OpenedURLs.Count;
        // Obtain opens the product URL WelveLorInfo gives for TLN1, then ObtainV0 the renewal
        // page, in tap order.
        window.buttonObtain.GetComponent<Button>().Tap();
        window.buttonObtainV0.GetComponent<Button>().Tap();
        Assert.Equal(new[] { WelveLorInfo.instance.GetURLProduct("TLN1"), "https://store.example/products/codigo-de-renovacion-licencia-trazos-y-letras-1" },
                     Host.OpenedURLs.Skip(opened));
    }

    [Fact]
    public void MenuAddsRenamesSelectsAndDeletesChildProfiles()
    {
        Extra.ParentInMain();
        ParentDevice.OpenMenu();
        var menu = Object.FindObjectOfType<UIMenuWindows>();
        // Reads the child list from the server with the parent's token, so each check sees the
        // server and not the app.
        JsonArray Children() => Run.Call("GET", "children", token: ParentDevice.Token).AsArray();

        // Add: the form's name and age; an empty name is marked first.
        menu.rectButtonAddNProfile.GetComponent<Button>().Tap();
        Run.For(3);
        var add = menu.contAddProfile.transform.Find("ButtonAddProfile").GetComponent<Button>();
        // Only the age is filled, so the add is refused and the name border turns red.
        menu.inputAgeChildren.Type("4");
        add.Tap();
        Assert.Equal(WelveLorInfo.red.color, menu.inputNameChildren.transform.Find("Border").GetComponent<Image>().color);
        menu.inputNameChildren.Type("Sofia");
        menu.inputAgeChildren.Type("4");
        add.Tap();
        // With both fields filled the server and the menu each show two profiles: the parent's
        // first child and Sofia.
        Run.Until(() => Children().Count == 2 && UIMenuWindows.profilesField.Count == 2);
        // Sofia's server id, to follow her through the rename and the selection.
        string sofia = (string)Children().Single(c => (string)c["name"] == "Sofia")["id"];

        // Rename her, then pick her to play.
        var field = UIMenuWindows.profilesField.Single(f => f.nameInitialCompleted == "Sofia");
        // The rename counts as done when the server has the new name and no child change is left
        // waiting in the logs.
        field.editButton.GetComponent<Button>().Tap();
        field.inputNameChildren.Type("Sofia Diaz");
        Run.Until(() => (string)Children().Single(c => (string)c["id"] == sofia)["name"] == "Sofia Diaz" && DataController.instance.logs.childrenlogs.Count == 0);
        // Tapping the profile itself selects her: her id becomes CHILD_SET.
        field.GetComponent<Button>().Tap();
        Assert.Equal(sofia, PlayerPrefs.GetString("CHILD_SET"));

        // Delete the other one, confirming in the warning window.
        UIMenuWindows.profilesField.Single(f => f.code == ParentDevice.ChildId).removeButton.GetComponent<Button>().Tap();
        menu.windowRemoveConfirmation.transform.Find("Button_RemoveChildrenProfile").GetComponent<Button>().Tap();
        // The delete must reach the server, the saved file and the parent's list, leaving only
        // Sofia.
        Run.Until(() => Children().Count == 1);
        Run.Until(() => !SavedUser().Contains(ParentDevice.ChildId));
        Assert.Equal(new[] { sofia }, DataController.instance.parent.childrens.Select(c => c.id));
    }

    // Offline, the parent renames the child in the menu and then back to the name it had: each name is kept and shown.
    [Fact]
    public void OfflineRenamingAChildAndBackKeepsAndShowsEachName()
    {
        Extra.ParentInMain();
        ParentDevice.OpenMenu();
        // The parent's one child.
        var field = UIMenuWindows.profilesField.Single();
        Servers.Server.Unreachable = true;
        try
        {
            // The second name is the one the child started with.
            foreach (var name in new[] { "Tomas Diaz", "Tomas" })
            {
                field.editButton.GetComponent<Button>().Tap();
                field.inputNameChildren.Type(name);
                // A rename is done once the field is no longer editable and the saved file's first
                // child has that name.
                Run.Until(() => !field.inputNameChildren.interactable && (string)JsonNode.Parse(SavedUser())["childrens"][0]["name"] == name, 30, name);
                Assert.Equal(name, field.inputNameChildren.text);
            }
        }
        finally { Servers.Server.Unreachable = false; }
    }

    // Offline, the parent renames the child not in play; back online, the server refuses its delete (maintenance): the
    // child stays, with its rename still waiting to be sent.
    [Fact]
    public void RefusedChildDeleteKeepsTheChildAndItsPendingRename()
    {
        string sofia = null;
        // A second child, Sofia, is added on the server during setup through the callback
        // ParentInMain is given; her id is kept.
        Extra.ParentInMain(_ => sofia = (string)Run.Call("POST", "children", "{\"child\":{\"name\":\"Sofia\",\"age\":4,\"color\":\"green\"}}", ParentDevice.Token)["id"]);
        ParentDevice.OpenMenu();
        var menu = Object.FindObjectOfType<UIMenuWindows>();
        var field = UIMenuWindows.profilesField.Single(f => f.code == sofia);
        Servers.Server.Unreachable = true;
        field.editButton.GetComponent<Button>().Tap();
        field.inputNameChildren.Type("Sofia Diaz");
        // Offline, the rename lands only on the device: the field locks and the saved file has the
        // new name.
        Run.Until(() => !field.inputNameChildren.interactable && SavedUser().Contains("Sofia Diaz"));
        // Back online but in maintenance, so the delete that follows is refused.
        Servers.Server.InMaintenance = true;
        Servers.Server.Unreachable = false;
        try
        {
            field.removeButton.GetComponent<Button>().Tap();
            menu.windowRemoveConfirmation.transform.Find("Button_RemoveChildrenProfile").GetComponent<Button>().Tap();
            // Waits for the delete to reach the server once, then runs a little longer so the app
            // can handle the refusal.
            Run.Until(() => Sent("DELETE /children/" + sofia) == 1);
            Run.For(2);
        }
        finally { Servers.Server.InMaintenance = false; }

        // She is still in the parent's list and the saved file, and her name change still waits in
        // the child logs.
        Assert.Contains(sofia, DataController.instance.parent.childrens.Select(c => c.id));
        Assert.Contains(sofia, SavedUser());
        Assert.Contains(DataController.instance.logs.childrenlogs, l => l.child.id == sofia && l.type == "name");
    }

    // Offline, the parent deletes two of the three children not in play, in turn: each confirm deletes only the child whose
    // warning it closes.
    [Fact]
    public void OfflineDeletingTwoChildrenInTurnKeepsTheThird()
    {
        var ids = new System.Collections.Generic.List<string>();
        // Three more children are made on the server during setup, their ids kept in order.
        Extra.ParentInMain(_ => { foreach (var name in new[] { "Sofia", "Luis", "Ana" }) ids.Add((string)Run.Call("POST", "children", "{\"child\":{\"name\":\"" + name + "\",\"age\":4,\"color\":\"green\"}}", ParentDevice.Token)["id"]); });
        ParentDevice.OpenMenu();
        var menu = Object.FindObjectOfType<UIMenuWindows>();
        // This test goes offline through the reported reachability, not by making the server
        // unreachable.
        Application.internetReachability = NetworkReachability.NotReachable;
        try
        {
            // Sofia and Luis are deleted, each through its own remove button and confirmation.
            foreach (var id in ids.Take(2))
            {
                UIMenuWindows.profilesField.Single(f => f.code == id).removeButton.GetComponent<Button>().Tap();
                menu.windowRemoveConfirmation.transform.Find("Button_RemoveChildrenProfile").GetComponent<Button>().Tap();
                Run.For(2);
            }
        }
        finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }

        // The parent's first child and Ana are left, in that order.
        Assert.Equal(new[] { ParentDevice.ChildId, ids[2] }, DataController.instance.parent.childrens.Select(c => c.id));
    }

    // The session ends on the server (logged out on another device) and the parent then renames the child: the rename is
    // refused, so the app goes back to Login.
    [Fact]
    public void RenameRefusedForAnExpiredSessionSendsBackToLogin()
    {
        Extra.ParentInMain();
        ParentDevice.OpenMenu();
        var field = UIMenuWindows.profilesField.Single();
        // The session is ended on the server before the rename.
        Run.Call("DELETE", "users/logout", token: ParentDevice.Token);

        field.editButton.GetComponent<Button>().Tap();
        field.inputNameChildren.Type("Tomas Diaz");
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");

        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
    }

    [Fact]
    public void LicenceWhoseDateHasPassedRefusesLogin()
    {
        var screen = OpenLogin();
        // email has a child and a licence; never has no licence at all.
        string email = Account(true, true, "Tomas"), never = Account(licensed: false);
        // The licence is replaced by one that ended yesterday.
        Servers.Server.GrantLicence(email, "pleiq_home", DateTime.Today.AddDays(-1));
        var message = UIViewsController.instance.textMessage;

        LogIn(screen, email, Password);
        // The refusal shows the msg_expires_license text in the message window.
        Run.Until(() => message.text == DataController.instance.GetTextUI("msg_expires_license"));
        Run.For(2);

        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
        // USER_TYPE stays empty as well.
        Assert.Equal("", PlayerPrefs.GetString("USER_TYPE"));

        // An account the server gives as expired (never licensed) is refused the same way, once its user has come in.
        screen.inputFieldLoginEmail.Type(never);
        screen.buttonLogin.GetComponent<Button>().Tap();
        // The wait also checks the loaded user is the never-licensed one, so the message seen is
        // not left over from the first account.
        Run.Until(() => DataController.instance.user.email == never && message.text == DataController.instance.GetTextUI("msg_expires_license"));
        Run.For(2);
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
    }

    [Fact]
    public void AccountNotActivatedIsSentToTheCodeStep()
    {
        var screen = OpenLogin();
        string email = Account(true, true, "Tomas");
        // The account stays licensed and confirmed but is no longer activated on the server.
        Servers.Server.Deactivate(email);

        LogIn(screen, email, Password);
        // The sub-title switches to the activation code prompt.
        Run.Until(() => screen.textSubTitle.text == DataController.instance.GetTextUI("ui_signup_set_activation_code"));
        Run.For(2);

        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
        // The back button is hidden on this step.
        Assert.False(screen.buttonBack.activeSelf);
    }

    [Fact]
    public void OnlyASchoolsUniqueAccountLogsInWithItsCourseAndStudents()
    {
        var screen = OpenLogin();
        string shared = Account(), unique = Account();
        // shared is made a school account with role user, unique one with role coordinator, each
        // with its own course and students.
        Servers.Server.MakeSchool(shared, "user", "Kinder", "K-A", "Tomas");
        Servers.Server.MakeSchool(unique, "coordinator", "Kinder", "K-B", "Tomas", "Sofia");

        // A school's shared account is refused on the login view.
        int before = Servers.Server.Requests.Count;
        LogIn(screen, shared, Password);
        Run.Until(() => UIViewsController.instance.textbarMsg.text == DataController.instance.GetTextUI("ui_msg_school_unique_account"));
        Run.For(2);
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
        // The shared account is refused before the app asks for the school's levels.
        Assert.DoesNotContain("GET /school/levels", Servers.Server.Requests.ToArray().Skip(before));

        // Its unique account takes the levels, courses and students, then Main.
        screen.inputFieldLoginEmail.Type(unique);
        screen.buttonLogin.GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        Assert.Equal("SCHOOL", PlayerPrefs.GetString("USER_TYPE"));
        Assert.Equal(1, PlayerPrefs.GetInt("LOGED_USER"));
        // One level with one course, K-B, holding both students.
        var course = Assert.Single(Assert.Single(DataController.instance.school.levels).courses);
        Assert.Equal("K-B", course.name);
        Assert.Equal(new[] { "Sofia", "Tomas" }, course.children.Select(c => c.name).OrderBy(n => n));
        // The unique account is saved to its own file, not to user_info.json.
        Assert.Contains(unique, File.ReadAllText(Path.Combine(Application.persistentDataPath, "school_user_info_unique_acount.json")));
    }

    // A student the school moved to another course since the last login is kept among the school's children as the app
    // opens again and syncs.
    [Fact]
    public void AStudentMovedToAnotherCourseStaysAmongTheSchoolsChildrenAfterTheOpeningSync()
    {
        var screen = OpenLogin();
        string unique = Account();
        Servers.Server.MakeSchool(unique, "coordinator", "Kinder", "K-A", "Tomas");
        // A second level, Pre, with an empty course K-B, for the same account.
        Servers.Server.MakeSchool(unique, "coordinator", "Pre", "K-B");
        LogIn(screen, unique, Password);
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        string tomas = DataController.instance.schoolChildren.Single().id;

        // Tomas is moved to K-B on the server after the app has logged in.
        Servers.Server.MoveStudent(unique, "Tomas", "K-B");
        // The app opens again with a plain scene builder and without OpenLogin's fresh device, so
        // the login is kept.
        Host.Reset(Scenes.First);
        Host.SceneBuilder = Scenes.Build;
        Scenes.Build(Scenes.First);
        // Waits for Main and for the opening sync to have put Tomas in K-B.
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" &&
                        DataController.instance.school.levels.SelectMany(l => l.courses).Single(c => c.name == "K-B").children.Count == 1);
        Host.Run(30);
        // His id is unchanged and still among the school's children.
        Assert.Contains(tomas, DataController.instance.schoolChildren.Select(c => c.id));
    }
}
