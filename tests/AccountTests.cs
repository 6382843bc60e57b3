// Account and onboarding jobs as the screens drive them: the Login scene's OnboardingLoginSignUp, the windows of
// UIViewsController and the parents' menu, against the server stand-in.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class AccountTests
{
    const string Password = "secret123";

    /// <summary>A fresh device started with no saved user, run to the Login scene; gives its screen.</summary>
    static OnboardingLoginSignUp OpenLogin()
    {
        Run.FreshDevice("account");
        Host.SceneBuilder = Scenes.Build;
        Scenes.Build(Scenes.First);
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");
        Host.Frame();
        return Object.FindObjectOfType<OnboardingLoginSignUp>();
    }

    /// <summary>An account made on the server (as on the web), with a running licence, its e-mail confirmed unless told otherwise, and children.</summary>
    static string Account(bool confirmed = true, params string[] children)
    {
        string email = "ana-" + Guid.NewGuid().ToString("N") + "@mail.example";
        string token = (string)Run.Call("POST", "users/signup/", "{\"user\":{\"first_name\":\"Ana\",\"last_name\":\"Diaz\",\"email\":\"" + email +
            "\",\"password\":\"" + Password + "\",\"password_confirmation\":\"" + Password + "\",\"preferences\":{\"locale\":\"en\",\"locale2\":\"es\"}}}")["jwt"];
        Servers.Server.GrantLicence(email, "pleiq_home", DateTime.Today.AddYears(1));
        if (confirmed) Servers.Server.ConfirmEmail(email);
        foreach (var child in children) Run.Call("POST", "children", "{\"child\":{\"name\":\"" + child + "\",\"age\":5,\"color\":\"blue\"}}", token);
        return email;
    }

    /// <summary>Types into a field as the user does: the text, then the check its end-edit event runs.</summary>
    static void Type(InputField field, string text, Action<GameObject> check)
    {
        field.text = text;
        check(field.gameObject);
    }

    /// <summary>The login view: "I want to use my resource", "log in", then the e-mail and password.</summary>
    static void LogIn(OnboardingLoginSignUp screen, string email, string password)
    {
        screen.TouchButtonIWantUseMyResouce();
        screen.TouchButtonLoginAccount();
        Host.Run(2);
        Type(screen.inputFieldLoginEmail, email, screen.ReviewEmailSelected);
        Type(screen.inputFieldLoginPassword, password, screen.ReviewPassword);
        screen.ReviewUsersToLogin();
    }

    [Fact]
    public void LoginSceneOffersTheStartChoices()
    {
        var screen = OpenLogin();

        Assert.True(screen.contButtonsInitial.activeSelf);
        Assert.Equal(DataController.instance.GetTextUI("login_log_0"), screen.textTitle.text);
        screen.TouchButtonIWantUseMyResouce();
        Assert.False(screen.contButtonsInitial.activeSelf);
        Assert.True(screen.contButtonsIWantUseReource.activeSelf);
    }

    [Fact]
    public void LogInDownloadsTheChildrenAndGoesToMain()
    {
        var screen = OpenLogin();
        string email = Account(true, "Tomas");

        LogIn(screen, email, Password);
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");

        Assert.Equal(1, PlayerPrefs.GetInt("LOGED_USER"));
        Assert.Equal("PARENT", PlayerPrefs.GetString("USER_TYPE"));
        Assert.Equal("COMPLETED", PlayerPrefs.GetString("MODE_APP"));
        string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "user_info.json"));
        Assert.Contains(email, saved);
        Assert.Contains("Tomas", saved);
    }

    [Fact]
    public void SignUpAddsTheChildThenTheCodeIsRefused()
    {
        var screen = OpenLogin();
        string email = "new-" + Guid.NewGuid().ToString("N") + "@mail.example";
        screen.TouchButtonIWantUseMyResouce();
        screen.TouchCreateAccount();
        Host.Run(2);

        // Step 1: name, e-mail twice, password.
        Type(screen.inputFielSignUpName, "Ana Diaz", screen.ReviewUserName);
        Type(screen.inputFielSignUpEmail, email, screen.ReviewEmailSelected);
        Type(screen.inputFielSignUpEmailConfirmation, email, screen.ReviewEmailSelected);
        Type(screen.inputFielSignUpPassword, Password, screen.ReviewPassword);
        screen.TouchButtonContinue();
        Run.Until(() => !screen.contInputFieldsSignUp.activeSelf);
        // Step 2: the role.
        screen.roles[0].TouchRole();
        screen.TouchButtonContinue();
        Run.Until(() => !screen.contRoleOptions.activeSelf);
        // Step 3: the child.
        screen.inputFieldStudentName.text = "Tomas";
        screen.inputFieldStudentAge.text = "5";
        screen.SaveDataChildren();
        screen.TouchButtonContinue();
        Run.Until(() => !screen.contProfileStudent.activeSelf);
        // Step 4: a product code, which the server refuses.
        var code = screen.uICodeActivation;
        foreach (var (part, text) in new[] { (code.part1, "CXA"), (code.part2, "123"), (code.part3, "456") })
        {
            part.inputField.text = text;
            part.ChangeValueInputField();
        }
        screen.TouchButtonContinue();
        Run.Until(() => Servers.Server.Requests.Contains("PUT /parents/activate"));
        Host.Run(3);

        Assert.True(screen.contCodeActivation.activeSelf);
        Assert.Equal(DataController.instance.GetTextUI("ui_error_code_invalid"), UIViewsController.instance.textbarMsg.text);
        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
        Assert.Equal("representative", PlayerPrefs.GetString("ROLE_PROFILE_SIGNUP"));
        var account = Run.Call("POST", "users/login/", "{\"auth\":{\"email\":\"" + email + "\",\"password\":\"" + Password + "\"}}");
        Assert.False((bool)account["user"]["activated"]);
        var children = Run.Call("GET", "children", token: (string)account["jwt"]).AsArray();
        Assert.Equal("Tomas", (string)Assert.Single(children)["name"]);
        Assert.Equal((string)children[0]["id"], PlayerPrefs.GetString("CHILD_SET"));
    }

    /// <summary>Runs frames for a while (replies come on other threads), for what should not happen.</summary>
    static void Wait(double seconds)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            Host.Frame();
            System.Threading.Thread.Sleep(2);
        }
    }

    static int Sent(string request) => Servers.Server.Requests.ToArray().Count(r => r == request);

    [Fact]
    public void UnconfirmedAccountLogsInToTheConfirmationViewThatResendsTwiceAtMost()
    {
        var screen = OpenLogin();
        string email = Account(false, "Tomas");
        int resent = Sent("POST /users/resend_confirmation_email");

        LogIn(screen, email, Password);
        Run.Until(() => screen.textTitle.text == DataController.instance.GetTextUI("ui_email_confirmation_confirm_account"));
        Assert.Equal(1, PlayerPrefs.GetInt("LOGED_USER"));
        for (int tap = 1; tap <= 2; tap++)
        {
            screen.TouchResendEmailConfirmation();
            Run.Until(() => Sent("POST /users/resend_confirmation_email") == resent + tap);
        }
        Wait(0.5);
        screen.TouchResendEmailConfirmation();
        Wait(0.5);
        Assert.Equal(resent + 2, Sent("POST /users/resend_confirmation_email"));

        screen.TouchContinueEmailConfirmation();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
    }

    [Fact]
    public void RecoverPasswordSendsTheResetForAKnownEmailOnly()
    {
        var screen = OpenLogin();
        string email = Account();
        var views = UIViewsController.instance;
        int resets = Sent("POST /users/reset_password");
        screen.TouchRecoverPassword();

        Type(views.inputEmailRecovery, "nobody-" + Guid.NewGuid().ToString("N") + "@mail.example", views.ReviewEmailRecoverSelected);
        views.RecoveryPassword();
        Run.Until(() => views.textbarMsg.text == DataController.instance.GetTextUI("ui_error_unauthorized"));
        Type(views.inputEmailRecovery, email, views.ReviewEmailRecoverSelected);
        views.RecoveryPassword();
        Run.Until(() => views.inputEmailRecovery.text == "");

        Assert.Equal(resets + 1, Sent("POST /users/reset_password"));
    }
}
