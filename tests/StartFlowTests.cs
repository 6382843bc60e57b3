// The start: Intro → Loader → Login with no saved user; Intro → Loader → Synchronization → Loader → Main for a user saved as logged in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public static class Run
{
    /// <summary>A fresh device (its own persistentDataPath) and an empty player loop, with the server stand-in up.</summary>
    public static void FreshDevice(string name)
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "start-tests", name + "-" + Guid.NewGuid().ToString("N"));
        Servers.Start();
        Host.Reset(Scenes.First);
    }

    /// <summary>Runs frames until done (requests answer on other threads, so this waits in real time too).</summary>
    public static void Until(Func<bool> done, int seconds = 20)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end)
        {
            Host.Frame();
            Thread.Sleep(2);
        }
        Assert.True(done());
    }

    /// <summary>Calls the server stand-in directly (as another device would) and gives its answer.</summary>
    public static JsonNode Call(string method, string path, string body = null, string token = null)
    {
        using var client = new HttpClient();
        var request = new HttpRequestMessage(new HttpMethod(method), Servers.Server.BaseUrl + path);
        if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
        if (token != null) request.Headers.TryAddWithoutValidation("Authorization", "JWT " + token);
        var text = client.Send(request).Content.ReadAsStringAsync().Result;
        return JsonNode.Parse(text);
    }
}

public class StartFlowTests
{
    static List<string> StartApp(Func<bool> until)
    {
        var loaded = new List<string>();
        Host.SceneBuilder = name => { loaded.Add(name); Scenes.Build(name); };
        Scenes.Build(Scenes.First);
        Run.Until(until);
        return loaded;
    }

    [Fact]
    public void NoSavedUserGoesToLogin()
    {
        Run.FreshDevice("no-user");
        var loaded = StartApp(() => SceneManager.GetActiveScene().name == "Login");
        Assert.Equal(new[] { "Intro", "Loader", "Login" }, loaded);
    }

    [Fact]
    public void SavedLoginSynchronizesThenGoesToMain()
    {
        Run.FreshDevice("logged-in");
        string email = "saved-" + Guid.NewGuid().ToString("N") + "@mail.example";
        var session = Run.Call("POST", "users/signup/", "{\"user\":{\"first_name\":\"Ana\",\"last_name\":\"Diaz\",\"email\":\"" + email +
            "\",\"password\":\"secret123\",\"password_confirmation\":\"secret123\",\"preferences\":{\"locale\":\"en\",\"locale2\":\"es\"}}}");
        string token = (string)session["jwt"];
        Servers.Server.GrantLicence(email, "pleiq_home", DateTime.Today.AddYears(1));
        var child = Run.Call("POST", "children", "{\"child\":{\"name\":\"Tomas\",\"age\":5,\"color\":\"blue\"}}", token);
        // What an earlier login left on the device.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "user_info.json"),
            "{\"jwt\":\"" + token + "\",\"email\":\"" + email + "\",\"typeUser\":\"Parent\",\"locale\":\"en\",\"locale2\":\"es\",\"childrens\":[" + child.ToJsonString() + "]}");
        foreach (var pref in new[] { ("USER_TYPE", "PARENT"), ("MODE_APP", "COMPLETED"), ("LANGUAGE", "EN") }) PlayerPrefs.SetString(pref.Item1, pref.Item2);
        PlayerPrefs.SetInt("LOGED_USER", 1);
        PlayerPrefs.SetInt("PRE_LOGIN_USER", 1);

        var loaded = StartApp(() => SceneManager.GetActiveScene().name == "Main");

        Assert.Equal(new[] { "Intro", "Loader", "Synchronization", "Loader", "Main" }, loaded);
        Assert.Contains("GET /users/details", Servers.Server.Requests);
        Assert.Contains("GET /children/" + (string)child["id"] + "/intelligence_scores/current", Servers.Server.Requests);
    }
}
