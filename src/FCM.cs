using System;
using System.Collections;
using System.Threading.Tasks;
using Firebase.Messaging;
using UnityEngine;

/// <summary>
/// Push notifications through Firebase Cloud Messaging. Subscribing listens for the device token
/// and incoming messages and joins the app's notification topic; unsubscribing leaves the topic.
/// The choice is kept in PlayerPrefs (NOTIFICATIONS_ENABLED). Used only while
/// DataController.isEnabledFirebase is set.
/// </summary>
public class FCM : Singleton<FCM>
{
    public const string TOPIC = "notifications";
    private const string PREF_ENABLED = "NOTIFICATIONS_ENABLED";

    protected override void Awake()
    {
        base.Awake();
        if (instance == this && NotificationsEnabled())
            Listen(true);
    }

    public bool NotificationsEnabled()
    {
        return PlayerPrefs.GetInt(PREF_ENABLED, 0) == 1;
    }

    public void EnableNotifications()
    {
        Debug.Log("<notifications><fcm> - EnableNotifications()");
        PlayerPrefs.SetInt(PREF_ENABLED, 1);
        Listen(true);
        StartCoroutine(WaitTask(FirebaseMessaging.SubscribeAsync(TOPIC), null));
    }

    /// <summary>
    /// Leaves the topic; onDone(true) runs once Firebase has answered, onDone(false) if it failed.
    /// </summary>
    public void DisableNotifications(Action<bool> onDone)
    {
        Debug.Log("<notifications><fcm> - DisableNotifications()");
        PlayerPrefs.SetInt(PREF_ENABLED, 0);
        Listen(false);
        StartCoroutine(WaitTask(FirebaseMessaging.UnsubscribeAsync(TOPIC), onDone));
    }

    void Listen(bool on)
    {
        // Removing first keeps a handler from being added twice.
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
        FirebaseMessaging.MessageReceived -= OnMessageReceived;
        if (on)
        {
            FirebaseMessaging.TokenReceived += OnTokenReceived;
            FirebaseMessaging.MessageReceived += OnMessageReceived;
        }
    }

    // The Firebase tasks may finish on another thread, so their end is awaited on the frame loop
    // before anything is called back.
    IEnumerator WaitTask(Task task, Action<bool> onDone)
    {
        while (!task.IsCompleted)
            yield return null;
        if (task.IsFaulted || task.IsCanceled)
            Debug.LogWarning("<notifications><fcm> - Topic request failed: " + task.Exception);
        if (onDone != null)
            onDone(!(task.IsFaulted || task.IsCanceled));
    }

    void OnTokenReceived(object sender, TokenReceivedEventArgs e)
    {
        Debug.Log("<notifications><fcm> - Token received");
    }

    void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.Log("<notifications><fcm> - Message received from " + e.Message.From);
    }
}
