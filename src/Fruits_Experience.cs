/*
 * Builds the fruits letter. Awake sets the word and the uppercased first character of its
 * localized name, GetCharacter clones and places the template and adds the Fruits component, and
 * GetEnvironment clones and places the backdrop. No collider is added to the character here.
 */
using System;
using UnityEngine;

public class Fruits_Experience : Letter
{
    public void Awake()
    {
        wordId = "fruit_s";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 0.8f, 0.8f, 0.8f);
        SetPosition(copy, 0.00f, 0.5f, -0.8f);
        SetRotation(copy, 0, 180, 0);

        copy.AddComponent<Fruits>();

        return copy;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 1.236f, 1.236f, 1.236f);
        SetPosition(copy, 0.000f, -0.54f, 0.000f);
        SetRotation(copy, 0f, 0f, 0f);

        return copy;
    }

}
