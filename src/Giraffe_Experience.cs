/*
 * Builds the giraffe letter. Awake sets the word and the uppercased first character of its
 * localized name. GetCharacter clones the template at unit scale with a sphere collider and the
 * Giraffe behaviour, and GetEnvironment clones, scales and turns the backdrop and starts the
 * ambient clip named elephant_environment.
 */
using System;
using UnityEngine;

public class Giraffe_Experience : Letter
{
    public void Awake()
    {
        wordId = "giraffe";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 1f, 1f, 1f);
        SetPosition(copy, 0f, 0f, 0f);
        SetRotation(copy, 0, 180, 0);

        AddSphereCollider(copy, 0.67f, 0, 0.64f, 0);
        copy.AddComponent<Giraffe>();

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
