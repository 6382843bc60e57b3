/*
 * Times a scene change: StartStopwatch is called before a load, and once the scene named
 * interpersonal_room has loaded, StopStopwatch stops the watch, logs the elapsed milliseconds and,
 * if txtMessage is set, shows them as text such as "1534 ms".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Diagnostics;
using System;

public class Bencher : Singleton<Bencher>
{

    public Text txtMessage;

    private Stopwatch stopwatch;

    protected override void Awake()
    {
        base.Awake();
        stopwatch = new Stopwatch();

        // After this, every scene load calls StopStopwatch, which returns early for any scene but
        // interpersonal_room and leaves the watch running.
        SceneManager.sceneLoaded += this.StopStopwatch;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartStopwatch()
    {
        UnityEngine.Debug.Log("StartStopwatch");
        stopwatch.Start();
    }

    public void StopStopwatch(Scene scene, LoadSceneMode mode)
    {
        if (!scene.name.Equals("interpersonal_room"))
            return;

        stopwatch.Stop();
        UnityEngine.Debug.Log("StopStopwatch");
        string txtTime = stopwatch.ElapsedMilliseconds.ToString() + " ms";
        UnityEngine.Debug.Log(txtTime);
        
        if (txtMessage == null)
            return;
        txtMessage.text = txtTime;
    }
}
