/*
 * Sets up the penguin letter experience. Awake derives cha and the word and raises Y by 0.6.
 * GetCharacter clones the penguin and adds a sphere collider and the Penguin behaviour.
 * GetEnvironment clones the scene at a small scale, adds a snow element under it and plays the
 * clip named mammoth_environment.
 */
using UnityEngine;

public class Penguin_Experience : Letter
{
    public void Awake() {
        wordId = "penguin";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.6f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 0.75f, 0.75f, 0.75f);
        SetPosition(objGame, 0.0f, 0.0f, 0.0f);
        SetRotation(objGame, 0f, 180f, 0f);
        AddSphereCollider(objGame, 0.7f, 0f, 0.5f, 0);
        objGame.AddComponent<Penguin>();
        return objGame;
    }

    public GameObject GetEnvironment(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetPosition(objGame, -0.02f, -0.698f, 0.0f);
        SetScale(objGame, 0.0863f, 0.0863f, 0.0863f);
        SetRotation(objGame, 0, 180f, 0);
        // The snow is parented to the environment before it is positioned, so the 25.1 height is
        // set inside the environment's 0.0863 scale.
        GameObject snow = Instantiate(GetPrefab("Elements/Snow", "EX")) as GameObject;
        SetParent(snow, objGame, false);
        SetPosition(snow, 1f, 25.1f, 3.2f);
        SetAudioEnvironmenByClip(objGame, objGame.GetComponent<SoundsHandler>().GetSound("mammoth_environment"));
        return objGame;
    }
}
