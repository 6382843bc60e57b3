/*
 * Sets up the "bull" word and places the supplied bull and environment prefabs. The character gets
 * a sphere collider and a Bull component so it can be clicked.
 */
using UnityEngine;

public class Bull_Experience : Letter
{
    
        public void Awake()
    
    {
        wordId = "bull";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    
        public GameObject GetCharacter(GameObject obj = null)

    {
        GameObject character = Instantiate(obj);
        SetScale(character, 0.75f, 0.75f, 0.75f);
        SetPosition(character, 0f, -0.09f, 0f);
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 0.69f, 0f, 0.89f, 0f);
        Bull b = character.AddComponent<Bull>();

        return character;
    }
    
        public GameObject GetEnvironment(GameObject obj = null)

    {
        GameObject environment = Instantiate(obj);
        SetScale(environment, 0.39f, 0.39f, 0.39f);
        SetPosition(environment, 0f, -0.89f, 0.13f);
        SetRotation(environment, 0f, 180f, 0f);
        // The environment prefab must carry a SoundsHandler that can supply the
        // "nnandu_environment" clip, because GetComponent returns null when none is present.
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));
        return environment;
    }
}
