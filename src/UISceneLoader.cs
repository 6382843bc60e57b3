using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loader scene, which every scene change passes through: ChallengeController.Load*Scene sets
/// newScene and assetBundleMode first. New replaces the loaded asset bundles with those of the
/// activity being played (none when no activity is set, as for Main and Login, which frees the
/// last activity's); Keep and None leave them as they are. Once ABManager is done, newScene loads.
/// </summary>
public class UISceneLoader : MonoBehaviour
{
    IEnumerator Start()
    {
        ChallengeController challenge = ChallengeController.instance;
        if (challenge.assetBundleMode == ChallengeController.AssetBundleMode.New)
        {
            ABManager manager = ABManager.GetInstance();
            manager.LoadBundle(challenge.challengePlayed);
            yield return new WaitUntil(() => manager.IsDone());
        }
        SceneManager.LoadScene(challenge.newScene);
    }
}
