/*
 * Sets up the "camel" word and places the supplied camel and environment prefabs. The camel gets a
 * sphere collider and a Camel component so it can be clicked.
 */
using UnityEngine;

public class Camel_Experience : Letter
{
    private void Awake()
    {
        wordId = "camel";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    
        public GameObject GetCharacter(GameObject obj = null)

    {
        GameObject character = Instantiate(obj);
        SetScale(character, 0.9f, 0.9f, 0.9f);
        SetPosition(character, 0f, 0f, 0.15f);
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 0.6f, 0f, 0.57f, 0.05f);
        Camel c = character.AddComponent<Camel>();

        return character;
    }
    
        public GameObject GetEnvironment(GameObject obj = null)

    {
        GameObject environment = Instantiate(obj);
        SetScale(environment, 1.32f, 1.32f, 1.32f);
        SetPosition(environment, -0.03f, 0f, 0.07f);
        SetRotation(environment, 0f, 180f, 0f);
        // In Portuguese, the environment child named exactly "SightWordController (2)" is hidden.
        // If no child has that name, Find returns null and .gameObject throws.
        if (DataController.lang == DataController.LANGUAGE.PT)
        {
            environment.transform.Find("SightWordController (2)").gameObject.SetActive(false);
        }
        return environment;
    }
}
