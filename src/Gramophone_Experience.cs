/*
 * Builds the gramophone letter. Awake sets the word and its uppercased first character.
 * GetCharacter clones the template, turns it 90 degrees and adds a sphere collider and the
 * Gramophone behaviour, and GetEnvironment only places and scales the backdrop, adding no rotation
 * or sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gramophone_Experience : Letter
{
    public void Awake()
    {
        wordId = "gramophone";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 0.7f, 0.7f, 0.7f);
        SetPosition(copy, 0.00f, 0f, 0.00f);
        SetRotation(copy, 0, 90, 0);

        AddSphereCollider(copy, 0.7f, 0, 0.5f, 0);
        copy.AddComponent<Gramophone>();

        return copy;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;

        SetPosition(copy, -0.011f, -0.659f, 0.024f);
        SetScale(copy, 0.234f, 0.234f, 0.234f);

        return copy;
    }
}
