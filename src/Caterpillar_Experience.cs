/*
 * Sets up the "caterpillar" word and places the supplied caterpillar and environment prefabs.
 */
using UnityEngine;

public class Caterpillar_Experience : Letter
{
    private void Awake()
    {
        wordId = "caterpillar";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj);
        // Scale, placement and the click collider are applied only in challenge mode. Otherwise
        // the clone keeps the prefab's transform and gets no collider here, and OnMouseDown needs
        // a collider to fire.
        if (PleIQARController.arInChallenge)
        {
            SetScale(character, 1.25f, 1.25f, 1.25f);
            SetPosition(character, 0f, -1f, 0f);
            SetRotation(character, 0f, 180f, 0f);
            AddSphereCollider(character, 0.6f, 0f, 0f, 0f);
        }
        Caterpillar c = character.AddComponent<Caterpillar>();
        return character;
    }
    
        public GameObject GetEnvironment(GameObject obj = null)

    {
        GameObject environment = Instantiate(obj);
        SetScale(environment, 1.399f, 1.399f, 1.399f);
        SetPosition(environment, 0f, -0.57f, 0.058f);
        SetRotation(environment, 0f, 180f, 0f);
        return environment;
    }
}
