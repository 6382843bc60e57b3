/*
 * Sets up the piano letter experience. Awake derives cha and the word and raises Y by 0.4.
 * GetCharacter clones the piano at scale 0.29, adds a 4-unit box collider raised by 1.5 and adds
 * the Piano behaviour. GetEnvironment only clones, places and scales the scene, without rotation
 * or an ambient clip.
 */
using UnityEngine;

public class Piano_Experience : Letter
{
    public void Awake() {
        wordId = "piano";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 0.29f, 0.29f, 0.29f);
        SetPosition(objGame, 0.0f, 0.0f, 0.0f);
        SetRotation(objGame, 0f, 180f, 0);
        AddBoxCollider(objGame, 4, 4, 4, new Vector3(0,1.5f,0));
        objGame.AddComponent<Piano>();
        return objGame;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetPosition(objGame, -0.011f, -0.659f, 0.024f);
        SetScale(objGame, 0.234f, 0.234f, 0.234f);
        return objGame;
    }
}
