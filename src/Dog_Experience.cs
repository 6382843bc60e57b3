/*
 * Sets up the dog letter experience. Awake builds the word from the upper-cased first text-name
 * character, shifted by -0.5 on Y. GetCharacter clones the given prefab, poses it, and adds a
 * sphere collider and the Dog behaviour.
 */
using ExperienceActors;
using UnityEngine;

public class Dog_Experience : Letter {
    public void Awake () {
        wordId = "dog";
        cha = DataController.instance.GetTextNameCharacter (wordId) [0].ToString ().ToUpper ();
        IncrementYPosition (-0.5f);
        SetWord (WORD_FROM.TEXT_CHARACTERS);
    }
    public GameObject GetCharacter(GameObject obj = null){
        GameObject o = GameObject.Instantiate (obj);
        SetScale (o, 0.9f, 0.9f, 0.9f);
        SetPosition (o, 0f, 0f, 0f);
        SetRotation (o, 0f, -180f, 0f);
        AddSphereCollider (o, 0.7f, 0f, 0.5f, 0f);
        o.AddComponent<Dog>();
        return o;
    }


}
