/*
 * Builds the heart letter. Awake sets the word and its uppercased first character. GetCharacter
 * ignores its argument and loads the heart prefab from Resources instead, then adds a unit box
 * collider and the Heart behaviour.
 */
using RalraRa;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class Heart_Experience : Letter
{
    public void Awake () {
        wordId = "heart";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/heart") as UnityEngine.GameObject);
        SetScale(copy, 0.75f, 0.75f, 0.75f);
        SetPosition(copy, 0.00f, 0.00f, 0.00f);
        SetRotation(copy, 0, 180, 0);

        AddBoxCollider(copy, 1, 1, 1);
        copy.AddComponent<Heart>();

        return copy;
    }

}
