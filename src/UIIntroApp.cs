using UnityEngine;

/// <summary>
/// The Intro scene: opens the app on the screens its user needs. A user saved as logged in goes on
/// to Synchronization, any other (no account yet, or the free trial) to Login, both through the
/// Loader. UIWindowsUpgradeVersion calls Continue when its prompt is put off in this scene; nothing
/// in the app tells of a newer version, so the Intro goes on at once.
/// </summary>
public class UIIntroApp : MonoBehaviour
{
    void Start()
    {
        Continue();
    }

    public static void Continue()
    {
        if (PlayerPrefs.GetInt("LOGED_USER") == 1)
        {
            ChallengeController.instance.LoadSynchronizationScene();
        }
        else
        {
            ChallengeController.instance.LoadLoginSingUpScene();
        }
    }
}
