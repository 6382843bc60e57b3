/*
 * Sets up the ball word, raised by 0.6, and builds the ball scene. GetCharacter does not use obj.
 * It copies the balls_ar asset from the bank of an AsyncExperienceLoader found on this object or a
 * parent. The environment is the cube base prefab.
 */
using UnityEngine;

public class Ball_Experience: Letter
{

    private void Awake()
    {
        wordId = "ball";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.6f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject container = Instantiate(GetComponentInParent<AsyncExperienceLoader>().bank.GetAsset<GameObject>("balls_ar")) as GameObject;
        SetScale(container,0.11f, 0.11f, 0.11f);
        SetPosition(container, 0, 0.086f, 0);
        return container;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject ground = Instantiate(GetPrefab("Cube Base/pleiq_cube_base", "EX")) as GameObject;
        SetScale(ground, 1.3f, 1.3f, 1.3f);
        SetPosition(ground, 0, -0.6f, 0);
        return ground;
    }
}
