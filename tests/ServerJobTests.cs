// Account jobs through the project's REST classes against the server stand-in: sign-up then login, a wrong password, a refused product code.
using System;
using UnityEngine;
using Xunit;

public class ServerJobTests
{
    const string Password = "secret123";

    // The first scene's managers only (the Intro it loads stays empty), and a new account signed up through REST_SignUp.
    static string SignedUp()
    {
        Run.FreshDevice("jobs");
        Host.SceneBuilder = name => { };
        Scenes.Build(Scenes.First);
        Host.Frame();
        string email = "ana-" + Guid.NewGuid().ToString("N") + "@mail.example";
        var signUp = DataController.instance.restSignUp;
        int result = -1;
        signUp.StartCoroutine(signUp.WaitForRequest_SignUp_UWR(signUp.POST_SignUp_UWR("Ana", "Diaz", email, Password, "en", "es"), r => result = r));
        Run.Until(() => result != -1);
        Assert.Equal(1, result);
        Assert.Equal(email, DataController.instance.user.email);
        return email;
    }

    [Fact]
    public void SignUpThenLogIn()
    {
        string email = SignedUp();
        var login = DataController.instance.restLogin;
        PlayerPrefs.SetInt("LOGED_USER", 1);

        // The new account has no running licence: the login shows the expiry message and signs out.
        ActionResult? outcome = null;
        login.StartCoroutine(login.UnifiedLogin(email, Password, r => outcome = r));
        Run.Until(() => PlayerPrefs.GetInt("LOGED_USER") == 0);
        Assert.Null(outcome);
        Assert.Equal(email, DataController.instance.user.email);
        Assert.Equal(DataController.instance.GetTextUI("msg_expires_license"), UIViewsController.instance.textMessage.text);

        // With a licence the account logs in; its e-mail is not confirmed yet.
        Servers.Server.GrantLicence(email, "pleiq_home", DateTime.Today.AddYears(1));
        login.StartCoroutine(login.UnifiedLogin(email, Password, r => outcome = r));
        Run.Until(() => outcome != null);
        Assert.Equal(ActionResult.NeedsConfirmation, outcome);
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        string email = SignedUp();
        var login = DataController.instance.restLogin;
        ActionResult? outcome = null;
        login.StartCoroutine(login.UnifiedLogin(email, "not-" + Password, r => outcome = r));
        Run.Until(() => outcome != null);
        Assert.Equal(ActionResult.AuthenticationError, outcome);
    }

    // The new account as the parent whose token later calls carry.
    static void AsParent()
    {
        WelveLorInfo.USER_TYPE_APP = "PARENT";
        DataController.instance.parent.jwt = DataController.instance.user.jwt;
    }

    [Fact]
    public void ProductCodeIsRefusedAsInvalid()
    {
        SignedUp();
        AsParent();
        var signUp = DataController.instance.restSignUp;
        int result = -1;
        signUp.StartCoroutine(signUp.WaitForRequest_ActiveSerial_UWR(CASE_ACTIVATION.SIGN_UP, signUp.PUT_ActiveSerial_UWR("CXA-1234-5678"), r => result = r));
        Run.Until(() => result != -1);
        Assert.Equal(11, result);
        Assert.True(DataController.instance.api.codeInvalid);
        Assert.False(DataController.instance.parent.activated);
    }

    [Fact]
    public void ChildIsAddedThenListed()
    {
        SignedUp();
        AsParent();
        var children = DataController.instance.restChildren;
        int added = -1, listed = -1;
        children.StartCoroutine(children.WaitForRequest_AddChild_UWR(children.POST_AddChild_UWR(new Children { name = "Tomas", age = 5, color = "blue" }), r => added = r));
        Run.Until(() => added != -1);
        Assert.Equal(1, added);
        children.StartCoroutine(children.WaitForRequest_GetChildren_UWR(children.GET_GetChildren_UWR(), r => listed = r));
        Run.Until(() => listed != -1);
        Assert.Equal(1, listed);
        Assert.Equal(REST_Children.childParse.id, Assert.Single(REST_Children.childrenParse).id);
    }

    [Fact]
    public void LogoutEndsTheSession()
    {
        SignedUp();
        AsParent();
        var login = DataController.instance.restLogin;
        int loggedOut = -1, details = -1;
        login.StartCoroutine(login.WaitForRequest_Logout_UWR(login.DELETE_Logout_UWR(), r => loggedOut = r));
        Run.Until(() => loggedOut != -1);
        Assert.Equal(1, loggedOut);
        login.StartCoroutine(login.WaitForRequest_GetDetailsUser_UWR(login.GET_GetDetailsUser_UWR(), r => details = r));
        Run.Until(() => details != -1);
        Assert.Equal(10, details);
    }
}
