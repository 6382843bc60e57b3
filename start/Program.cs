// The start: plays the host's part. Builds the first scene and runs frames through the stand-in's loop.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    // dotnet run --project start [frames] [persistentDataPath]
    static int Main(string[] args)
    {
        int frames = args.Length > 0 && int.TryParse(args[0], out var n) ? n : 300;
        Application.persistentDataPath = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "start", "persistent");
        Servers.Start();
        Host.Reset(Scenes.First);
        Host.SceneBuilder = Scenes.Build;
        Scenes.Build(Scenes.First);
        Host.Run(frames);
        if (!Host.QuitRequested) Application.Quit();
        Console.WriteLine($"[start] {Time.frameCount} frames run; active scene: {SceneManager.GetActiveScene().name}");
        return 0;
    }
}
