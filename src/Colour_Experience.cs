/*
 * Sets up the "colour" word with offsets of 0.6 in Y and 1.3 in Z before the word is set. It
 * places the supplied environment at 0.65 scale without adding any collider or component.
 */
using UnityEngine;

public class Colour_Experience : Letter
{
    private void Awake()
    {
        wordId = "colour";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.6f);
        IncrementZPosition(1.3f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj);
        SetScale(environment, 0.65f, 0.65f, 0.65f);
        SetPosition(environment, 0f, -0.59f, 0f);
        return environment;
    }
}
