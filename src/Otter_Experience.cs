/*
 * Sets up the otter letter experience. Awake hides a UI element on the CanvasUI object before it
 * derives cha and the word, and it leaves the Y position unchanged. GetCharacter clones the otter
 * and adds a sphere collider and the Otter behaviour. GetEnvironment clones and places the scene
 * and plays the clip named nnandu_environment.
 */
using UnityEngine;

public class Otter_Experience : Letter
{

    public void Awake() {
        // Needs an active object named CanvasUI that carries a UIController; otherwise this line
        // throws.
        GameObject.Find("CanvasUI").GetComponent<UIController>().HideNN();
        wordId = "otter";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 0.5f, 0.5f, 0.5f);
        SetPosition(objGame, 0.0f, -0.05f, 0.0f);
        SetRotation(objGame, 0f, 180f, 0);
        AddSphereCollider(objGame, 0.62f, 0, 0.82f, 0);
        objGame.AddComponent<Otter>();
        return objGame;
    }

    public GameObject GetEnvironment(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 0.39f, 0.39f, 0.39f);
        SetPosition(objGame, 0.0f, -0.89f, 0.13f);
        SetRotation(objGame, 0, 180f, 0);
        SetAudioEnvironmenByClip(objGame, objGame.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));
        return objGame;
    }

}
