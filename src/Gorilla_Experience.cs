/*
 * Builds the gorilla letter. Awake sets the word and its uppercased first character. GetCharacter
 * clones the template at 0.75 scale, turns it 180 degrees and adds a sphere collider plus the
 * Gorilla behaviour, and GetEnvironment places the backdrop and starts the ambient clip named
 * elephant_environment.
 */
using System;
using UnityEngine;

public class Gorilla_Experience : Letter
{
    public void Awake()
    {
        wordId = "gorilla";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 0.75f, 0.75f, 0.75f);
        SetPosition(copy, 0.00f, 0f, 0.00f);
        SetRotation(copy, 0, 180, 0);

        AddSphereCollider(copy, 0.7f, 0, 0.5f, 0);
        copy.AddComponent<Gorilla>();

        return copy;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 1.32f, 1.32f, 1.32f);
        SetPosition(copy, -0.03f, 0f, 0.07f);
        SetRotation(copy, 0f, 180f, 0f);

        SetAudioEnvironmenByClip(copy, copy.GetComponent<SoundsHandler>().GetSound("elephant_environment"));

        return copy;
    }
}
