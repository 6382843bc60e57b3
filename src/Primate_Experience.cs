/*
 * Sets up the primate letter experience. Awake derives cha and the word and raises Y by 0.4.
 * GetCharacter clones the primate and adds a sphere collider and the Primate behaviour.
 * GetEnvironment clones and places the scene and plays the clip named elephant_environment.
 */
using UnityEngine;

public class Primate_Experience : Letter
{
    public void Awake() {
        wordId = "primate";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 1.2f, 1.2f, 1.2f);
        SetPosition(objGame, 0.0f, 0.06f, 0.0f);
        SetRotation(objGame, 0f, 180f, 0f);
        AddSphereCollider(objGame, 0.4f, 0f, 0.3f, 0);
        objGame.AddComponent<Primate>();
        return objGame;
    }

    public GameObject GetEnvironment(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 1.32f, 1.32f, 1.32f);
        SetPosition(objGame, -0.03f, 0, 0.07f);
        SetRotation(objGame, 0f, 180f, 0);
        SetAudioEnvironmenByClip(objGame, objGame.GetComponent<SoundsHandler>().GetSound("elephant_environment"));
        return objGame;
    }
}
