/*
 * Registers the sheep word and builds its character and environment from given prefabs.
 * GetCharacter uses a larger, lower placement while an AR challenge is running and a smaller one
 * otherwise. In both cases it turns the sheep 180° about Y and adds a sphere collider and the
 * Sheep behaviour. GetEnvironment scales, places and rotates the scene and sets its ambient clip.
 */
using UnityEngine;

public class Sheep_Experience : Letter
{
    public void Awake()
    {
        wordId = "sheep";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject sheep = Instantiate(obj) as GameObject;
        if (PleIQARController.arInChallenge)
        {
            SetScale(sheep, 1.5f, 1.5f, 1.5f);
            SetPosition(sheep, 0f, -1f, 0f);
        }
        else
        {
            SetScale(sheep, 0.7f, 0.7f, 0.7f);
            SetPosition(sheep, 0f, -0.11f, 0f);
        }   
        SetRotation(sheep, 0f, 180f, 0f);
        AddSphereCollider(sheep, 0.5f, 0f, 0.5f, 0f);
        Sheep _sheep = sheep.AddComponent<Sheep>();
        return sheep;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;
        SetScale(environment, 0.39f, 0.39f, 0.39f);
        SetPosition(environment, 0f, -0.89f, 0.13f);
        SetRotation(environment, 0f, 180f, 0f);
        SoundsHandler sound = environment.GetComponent<SoundsHandler>();
        // The clip comes from the environment's own SoundsHandler, which the prefab must have.
        SetAudioEnvironmenByClip(environment, sound.GetSound("nnandu_environment"));
        return environment;
    }

}
