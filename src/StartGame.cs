/*
 * Loads the scene assigned in the inspector as soon as this component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{

    public Object initialScene;
    // Use this for initialization
    void Start()
    {
        SceneManager.LoadScene(initialScene.name);
    }
}
