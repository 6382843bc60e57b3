using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sequences the scenes of a challenge played over several scenes (Level2a ... Level4d): each
/// level scene carries one, set to its level, the tasks it holds and the scene that follows.
/// LoadNextLevel shows the level-completed scene, which then loads the next level
/// (ChallengeLevelCompleted with fromScene reads ChallengeController.newChallengeScene); after the
/// last level it stays there until the player leaves.
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// True while a challenge runs through a LevelManager; closing or restarting the challenge
    /// clears it.
    /// </summary>
    public static bool usedLevelManager;

    [Tooltip("This scene's level, from 0")]
    public int level;
    [Tooltip("Levels of the challenge")]
    public int levels = 1;
    [Tooltip("Tasks of this scene, counted by ActionManager.AddTaskCompleted")]
    public int tasks;
    [Tooltip("Scene of the next level; empty on the last level")]
    public string nextLevelScene;
    [Tooltip("Scene that shows the level completed (ChallengeLevelCompleted, fromScene)")]
    public string levelCompletedScene = "Challenge_Level_Completed";
    [Tooltip("Seconds the scene keeps playing before the level-completed scene loads")]
    public float delay = 3f;

    private bool loading;

    void Start()
    {
        usedLevelManager = true;
        NorriRex.Level.levelsInChallenge = levels;

        ChallengeController cc = ChallengeController.instance;
        cc.levelBarByScenesUsed = true;
        cc.tasksCompleted = 0;
        cc.CleanActions();
        cc.SetTasksCurrentScene(level, tasks);
        cc.ShowProgressBar();
    }

    /// <summary>
    /// Called once the scene's last task is done; later calls are ignored.
    /// </summary>
    public void LoadNextLevel()
    {
        if (loading)
            return;
        loading = true;
        StartCoroutine(LoadNextLevelCR());
    }

    IEnumerator LoadNextLevelCR()
    {
        yield return new WaitForSeconds(delay);

        ChallengeController cc = ChallengeController.instance;
        cc.HideProgressBar();
        cc.finishChallenge = string.IsNullOrEmpty(nextLevelScene);
        cc.newChallengeScene = nextLevelScene ?? "";
        cc.newScene = levelCompletedScene;
        cc.assetBundleMode = ChallengeController.AssetBundleMode.Keep;
        SceneManager.LoadScene("Loader");
    }
}
