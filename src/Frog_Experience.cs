/*
 * Builds the frog letter. Awake picks the word and the uppercased first character of its localized
 * name, and the two factory methods clone a template, place it and attach behaviour. GetCharacter
 * adds a sphere collider so taps reach the Frog component it adds, and GetEnvironment starts an
 * ambient clip.
 */
using System;
using UnityEngine;

public class Frog_Experience : Letter
{
    public void Awake()
    {
        wordId = "frog";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 1.5f, 1.5f, 1.5f);
        SetPosition(copy, 0.00f, 0.05f, -0.151f);
        SetRotation(copy, 0, 180, 0);

        AddSphereCollider(copy, 0.35f, 0, 0.15f, 0);
        copy.AddComponent<Frog>();

        return copy;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 1.399f, 1.399f, 1.399f);
        SetPosition(copy, 0.000f, -0.57f, 0.058f);
        SetRotation(copy, 0f, 180f, 0f);

        SetAudioEnvironmenByClip(copy, copy.GetComponent<SoundsHandler>().GetSound("jaguar_environment"));

        return copy;
    }

}
