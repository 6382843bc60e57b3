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

    /// <summary>Runs frames until done, within that many seconds of game time (Within); fails (saying what) if not done then.</summary>
    public static void Until(Func<bool> done, float seconds = 120, string what = null)
    {
        var within = Within(seconds);
        while (!done() && within()) Host.Frame();
        Assert.True(done(), what);
    }

    /// <summary>Runs frames for that many seconds of game time (Within), for what should not happen or should settle.</summary>
    public static void For(float seconds)
    {
        var within = Within(seconds);
        while (within()) Host.Frame();
    }

    /// <summary>
    /// A wait's limit in game time, asked before each frame (`while (!done &amp;&amp; within()) Host.Frame();`): true while the
    /// frames counted so far make less than that many seconds of the stand-in's time (its fixed step a frame). A frame while
    /// a web request is in flight is not counted and waits 2 ms first: the server stand-in answers on other threads in real
    /// time, so a loaded machine gives a wait more frames, never fewer.
    /// </summary>
    public static Func<bool> Within(float seconds)
    {
        double counted = 0;
        return () =>
        {
            if (UnityEngine.Networking.UnityWebRequest.inFlight > 0)
            {
                Thread.Sleep(2);
                return true;
            }
            counted += Host.FrameStep;
            return counted <= seconds;
        };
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

/// <summary>
/// Records the exceptions that the frame loop logs (and the app silences) from its making until it is disposed; made once
/// the app has started (its DataController turns logging off as it wakes).
/// </summary>
public sealed class Exceptions : ILogHandler, IDisposable
{
    public readonly List<Exception> All = new List<Exception>();
    readonly ILogHandler log = Debug.unityLogger.logHandler;

    public Exceptions()
    {
        Debug.unityLogger.logHandler = this;
        Debug.unityLogger.logEnabled = true;
    }

    public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args) { }
    public void LogException(Exception exception, UnityEngine.Object context) => All.Add(exception);

    /// <summary>Nothing thrown so far.</summary>
    public void None() => Assert.True(All.Count == 0, "Thrown:\n" + string.Join("\n", All));

    public void Dispose()
    {
        Debug.unityLogger.logHandler = log;
        Debug.unityLogger.logEnabled = false;
    }
}
