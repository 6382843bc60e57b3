/*
 * Sets up the dinosaur experience. Awake registers the "dinosaur" word with a 0.4 Y offset.
 * GetCharacter clones the character prefab with a sphere collider and the Dinosaur actor, and
 * GetEnvironment clones the environment prefab with the elephant_environment ambient clip from its
 * SoundsHandler.
 */
using ExperienceActors;
using UnityEngine;

public class Dinosaur_Experience : Letter
{
    public void Awake()
    {
        wordId = "dinosaur";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj);
        // Challenge mode shows a larger dinosaur, at 1.5 against 0.9, set down at y -1; rotation,
        // collider and actor are added in both cases.
        if (PleIQARController.arInChallenge)
        {
            SetScale(character, 1.5f, 1.5f, 1.5f);
            SetPosition(character, 0f, -1f, 0f);
        }
        else
        {
            SetScale(character, 0.9f, 0.9f, 0.9f);
            SetPosition(character, 0f, 0f, 0f);
        }
        
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 0.5f, 0f, 0.5f);
        character.AddComponent<Dinosaur>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var environment = Instantiate(obj);
        SetScale(environment, 1.32f, 1.32f, 1.32f);
        SetPosition(environment, -0.03f, 0f, 0.07f);
        SetRotation(environment, 0f, 180f, 0f);
        SoundsHandler soundsHandler = environment.GetComponent<SoundsHandler>();
        SetAudioEnvironmenByClip(environment, soundsHandler.GetSound("elephant_environment"));

        return environment;
    }
}
