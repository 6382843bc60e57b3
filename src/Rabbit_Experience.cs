/*
 * Sets up the rabbit letter entry: Awake registers the word and its uppercased first character,
 * GetCharacter clones and places the rabbit with a Rabbit behaviour, and GetEnvironment places the
 * backdrop with an ambience clip.
 */
using UnityEngine;

public class Rabbit_Experience : Letter
{
    public void Awake()
    {
        wordId = "rabbit";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.3f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        var character = Instantiate(obj);

        // In challenge mode the rabbit is 1.5 times larger and 1 unit lower, with a collider sized
        // to match.
        if (PleIQARController.arInChallenge)
        {
            SetScale(character, 1.5f, 1.5f, 1.5f);
            SetPosition(character, 0, -1f, 0);
            AddSphereCollider(character, 0.89f, 0, 0.89f);
        }
        else
        {
            SetScale(character, 1f, 1f, 1f);
            SetPosition(character, 0, -0.1f, 0);
            AddSphereCollider(character, 0.6f, 0, 0.5f);
        }

        // Rotation and the Rabbit behaviour are applied the same way in both modes.
        SetRotation(character, 0, 180, 0);
        character.AddComponent<Rabbit>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var environment = Instantiate(obj);

        SetScale(environment, 0.39f, 0.39f, 0.39f);
        SetPosition(environment, 0, -0.89f, 0.13f);
        SetRotation(environment, 0, 180, 0);
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));

        return environment;
    }
}
