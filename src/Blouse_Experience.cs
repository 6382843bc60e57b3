/*
 * Sets up the "blouse" word and places two supplied prefabs. GetCharacter clones the blouse and
 * adds a sphere collider and a Blouse component. GetEnvironment clones the backdrop and positions
 * it.
 */
using UnityEngine;

public class Blouse_Experience : Letter
{
    
        public void Awake()
    
    {
        wordId = "blouse";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    
        public GameObject GetCharacter(GameObject obj = null)

    {
        // Needs a non-null prefab despite the default, because Instantiate cannot clone null.
        GameObject character = Instantiate(obj);
        SetScale(character, 0.75f, 0.75f, 0.75f);
        SetPosition(character, 0f, -0.26f, 0f);
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 0.7f, 0f, 1f, 0f);
        Blouse b = character.AddComponent<Blouse>();

        return character;
    }
    
        public GameObject GetEnvironment(GameObject obj = null)

    {
        GameObject environment = Instantiate(obj);
        SetPosition(environment, -0.011f, -0.659f, 0.024f);
        SetScale(environment, 0.234f, 0.234f, 0.234f);
        return environment;
    }
}
