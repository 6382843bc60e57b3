// The tests' run: a fresh device, frames run until a condition holds, and direct calls to the server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Run
{
    /// <summary>A fresh device (its own persistentDataPath, the repository's Resources) and an empty player loop, with the server stand-in up.</summary>
    public static void FreshDevice(string name)
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "start-tests", name + "-" + Guid.NewGuid().ToString("N"));
        Host.ResourcesPath = null;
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

    /// <summary>The exceptions that the frame loop logs while run runs (the app's logging on meanwhile).</summary>
    public static List<Exception> Exceptions(Action run)
    {
        var exceptions = new Logged();
        var log = Debug.unityLogger.logHandler;
        Debug.unityLogger.logHandler = exceptions;
        Debug.unityLogger.logEnabled = true;
        try { run(); }
        finally
        {
            Debug.unityLogger.logHandler = log;
            Debug.unityLogger.logEnabled = false;
        }
        return exceptions.All;
    }

    // Records the exceptions that the frame loop logs.
    class Logged : ILogHandler
    {
        public readonly List<Exception> All = new List<Exception>();
        public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args) { }
        public void LogException(Exception exception, UnityEngine.Object context) => All.Add(exception);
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
