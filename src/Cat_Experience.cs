/*
 * Sets up the "cat" word with a negative Y increment and places the supplied cat prefab with a
 * click collider and a Cat component.
 */
using UnityEngine;

public class Cat_Experience : Letter
{
    
        public void Awake()
    
    {

        wordId = "cat";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(-0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    
        public GameObject GetCharacter(GameObject obj = null)

    {
        GameObject character = Instantiate(obj);
        // Challenge mode shows the cat larger, at 1.4 instead of 0.9.
        if (PleIQARController.arInChallenge)
        {
            SetScale(character, 1.4f, 1.4f, 1.4f);
        }
        else
        {
            SetScale(character, 0.9f, 0.9f, 0.9f);
        }
        SetPosition(character, 0f, 0f, 0f);
        SetRotation(character, 0f, -180f, 0f);
        AddSphereCollider(character, 0.7f, 0f, 0.5f, 0f);

        Cat c = character.AddComponent<Cat>();

        return character;
    }
}
