/*
 * Sets up the letter F and builds its flower character and flower environment from prefabs. The
 * character gets a sphere collider and a Flower component, and both objects are turned to roughly
 * 180 degrees. Awake only sets the character and experience type.
 */
using UnityEngine;

public class Letter_F : Letter
{
    void Awake()
    {
        this.cha = "F";

        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter()
    {
        GameObject character = Instantiate(GetPrefab("Cube 2/Flower", "EX")) as GameObject;
        SetScale(character, 0.199f, 0.199f, 0.199f);
        SetPosition(character, 0f, -0.078f, 0f);
        SetRotation(character, 0f, 179.6f, 0f);

        // A collider is added so the flower can receive touches.
        AddSphereCollider(character, 3.192f, 0f, 2.86f, 0.05f);

        character.AddComponent<Flower>();

        return character;
    }

    public GameObject GetEnvironment()
    {
        GameObject env = Instantiate(GetPrefab("Cube 2/Flower_Environment", "EX")) as GameObject;
        SetScale(env, 0.4111f, 0.4111f, 0.4111f);
        SetPosition(env, 0f, -0.41f, 0f);
        SetRotation(env, 0f, 180f, 0f);

        // The environment's audio comes from the "Cube 2/Home/Home_Environment" path, not a
        // flower-specific one.
        SetAudioEnvironment(env, "Cube 2/Home/Home_Environment");

        return env;
    }

}
