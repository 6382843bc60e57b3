/*
 * Sets up the organ letter experience. Awake derives cha and the word. GetCharacter clones the
 * given prefab, scales it by 1.58, lowers it and adds the Organ behaviour.
 */
using UnityEngine;

public class Organ_Experience : Letter
{
    void Awake() {
        wordId = "organ";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.8f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 1.58f, 1.58f, 1.58f);
        SetPosition(objGame, 0.0f, -0.54f, 0.19f);
        SetRotation(objGame, 0f, 180f, 0);
        objGame.AddComponent<Organ>();
        return objGame;
    }
}
