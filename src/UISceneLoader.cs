using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loader scene, which every scene change passes through: ChallengeController.Load*Scene sets
/// newScene and assetBundleMode first. New replaces the loaded asset bundles with those of the
/// activity being played; Main carries none, nor does a scene with no activity set (as Login),
/// which frees the last activity's, also when their download failed and the bundle problem
/// window's back button leads to Main. Keep and None leave them as they are. While ABManager
/// works, the progress bar shows its download progress; once it is done, newScene loads.
/// </summary>
public class UISceneLoader : MonoBehaviour
{
    public UIProgressBarSynchronization progressBar;

    IEnumerator Start()
    {
        ChallengeController challenge = ChallengeController.instance;
        if (challenge.assetBundleMode == ChallengeController.AssetBundleMode.New)
        {
            ABManager manager = ABManager.GetInstance();
            manager.LoadBundle(challenge.newScene == "Main" ? "" : challenge.challengePlayed);
            while (!manager.IsDone())
            {
                yield return null;
                progressBar.SetProgress(manager.GetDownloadProgress());
            }
        }
        SceneManager.LoadScene(challenge.newScene);
    }
}
