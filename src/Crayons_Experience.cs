/*
 * Sets up the crayons experience: Awake registers the "crayon_s" word and applies Y and Z offsets
 * of 0.6 and 1.3 before SetWord, and GetEnvironment clones the given prefab at 0.65 scale, lowered
 * to -0.59.
 */
using UnityEngine;

public class Crayons_Experience : Letter
{
    private void Awake()
    {
        wordId = "crayon_s";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.6f);
        IncrementZPosition(1.3f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var environment = Instantiate(obj);
        SetScale(environment, 0.65f, 0.65f, 0.65f);
        SetPosition(environment, 0f, -0.59f, 0f);

        return environment;
    }
}
