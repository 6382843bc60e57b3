/*
 * Sets up the monkey letter. Awake raises the letter by 0.4 on Y before setting up the word.
 * GetCharacter instantiates the monkey at scale 1.2, slightly raised, with a sphere collider and
 * the Monkey behaviour. GetEnvironment places the environment prefab and starts an ambient clip
 * from its SoundsHandler.
 */
using UnityEngine;

public class Monkey_Experience : Letter
{
    public void Awake()
    {
        wordId = "monkey";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    // Experience Methods
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject PreFab = GameObject.Instantiate(obj) as GameObject;

        SetScale(PreFab, 1.2f, 1.2f, 1.2f);
        SetPosition(PreFab, 0f, 0.06f, 0f);
        SetRotation(PreFab, 0f, 180f, 0f);
        
        AddSphereCollider(PreFab, 0.4f, 0f, 0.3f, 0f);
        PreFab.AddComponent<Monkey>();
        
        return PreFab;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = GameObject.Instantiate(obj) as GameObject;
        SetScale(environment, 1.399f, 1.399f, 1.399f);
        SetPosition(environment, 0f, -0.57f, 0.058f);
        SetRotation(environment, 0, 180, 0);
        SoundsHandler s = environment.GetComponent<SoundsHandler>();
        // The ambient clip is looked up by the name jaguar_environment in the environment
        // instance's SoundsHandler.
        SetAudioEnvironmenByClip(environment, s.GetSound("jaguar_environment"));
        return environment;
    }
}
