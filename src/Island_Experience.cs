/*
 * Registers the island word with a 0.5 Y increment before SetWord. It builds the Island character
 * with a capsule collider, plus a water-cube environment with a water loop and two splash clips on
 * mixer-routed sources.
 */
using UnityEngine;

public class Island_Experience : Letter
{

    void Awake()
    {

        wordId = "island";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.5f);

        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter(GameObject obj = null)
    {

        GameObject character = Instantiate(obj) as GameObject;

        SetScale(character, 0.519f, 0.519f, 0.519f);
        SetPosition(character, 0f, 0.184f, 0f);
        SetRotation(character, 0f, 179.6f, 0f);

        AddCapsuleCollider(character, new Vector3(-0.2f, 0.9f, -0.1f), 0.9f, 2f, 1);

        character.AddComponent<Island>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {

        // The obj parameter is not used; the water cube always comes from the Elements/water_cube
        // prefab.
        GameObject g = (Instantiate(GetPrefab("Elements/water_cube", "EX")) as GameObject);

        SetScale(g, 0.7f, 0.7f, 0.7f);
        SetPosition(g, 0f, -0.6f, 0f);

        SetAudioEnvironment(g, "Elements/water_cube/water_loop");

        AddAudioSources(g, 2);

        sounds = g.GetComponents<AudioSource>();

        // The splashes go on indices 1 and 2 and index 0 is left alone, so g must already hold one
        // AudioSource before the two added here, or index 2 is out of range.
        sounds[1].clip = (AudioClip)Resources.Load("Sounds/Elements/water_cube/splash_1");
        sounds[2].clip = (AudioClip)Resources.Load("Sounds/Elements/water_cube/splash_2");
        
        SetAudioMixer(sounds[1], "Experience", "Character");
        SetAudioMixer(sounds[2], "Experience", "Character");

        return g;

    }

}
