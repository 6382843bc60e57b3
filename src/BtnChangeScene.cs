using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene whose asset is assigned, timing the change through Bencher.
/// </summary>
public class BtnChangeScene : MonoBehaviour
{

    public Object nextScene;

    [SerializeField, HideInInspector]
    private string nextSceneName;

#if UNITY_EDITOR
    private void OnValidate()
    {
        nextSceneName = nextScene != null ? nextScene.name : null;
    }
#endif

    public void ChangeScene()
    {
        // The stopwatch starts before the load so the reported time covers the whole load.
        Singleton<Bencher>.Instance.StartStopwatch();
        // Only the asset name is used, so the scene must be in the build list under that name.
        SceneManager.LoadScene(nextScene != null ? nextScene.name : nextSceneName);
    }
}
