/*
 * Sets up the planet letter experience. Awake derives cha and the word and leaves Y unchanged.
 * GetCharacter clones the planet at scale 2.3, unrotated, with a water background for trackable
 * index 1, and adds no collider or behaviour.
 */
using UnityEngine;

public class Planet_Experience : Letter
{
    public void Awake() {
        wordId = "planet";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 2.3f, 2.3f, 2.3f);
        SetPosition(objGame,0, -0.5f, 0f);
        SetRotation(objGame, 0f, 0, 0f);
        objGame.AddComponent<WaterBackgroundDisplay>().SetNameTrackable("cube_04_letter_p", 1);
        return objGame;
    }
}
