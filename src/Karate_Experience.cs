/*
 * Registers the karate word with a 0.6 Y increment before SetWord. It builds the Karate character,
 * tilted on X and Z as well as turned on Y and given a capsule collider, plus an environment with
 * its own ambient clip.
 */
using UnityEngine;

public class Karate_Experience : Letter
{

    public void Awake()
    {

        wordId = "karate";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.6f);

        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter(GameObject obj = null)
    {

        GameObject character = Instantiate(obj) as GameObject;

        SetScale(character, 0.711f, 0.711f, 0.711f);
        SetPosition(character, 0f, 0f, 0f);
        SetRotation(character, 344.68f, 180f, 3.16f);

        AddCapsuleCollider(character, new Vector3(0f, 0.2f, 0f), 0.4f, 2.55f, 2);

        character.AddComponent<Karate>();

        return character;

    }

   public GameObject GetEnvironment(GameObject obj = null)
    {

        GameObject g = Instantiate(obj) as GameObject;

        SetScale(g, 0.6f, 0.6f, 0.6f);
        SetPosition(g, 0f, -0.6f, 0f);

        // The clip is read from the environment prefab's own SoundsHandler.
        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("karate_environment"));

        return g;

    }

}
