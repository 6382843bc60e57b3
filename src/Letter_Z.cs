/*
 * Registers the letter Z and builds a zeppelin inside a turned, raised parent, plus an environment
 * that randomly picks one of two prefabs. Whichever environment is picked goes under a parent that
 * also receives the same home environment audio.
 */
using UnityEngine;

public class Letter_Z : Letter
{

    void Awake()
    {

        this.cha = "Z";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        IncrementYPosition(0.7f);

    }

    public GameObject GetCharacter()
    {

        // The wrapper takes the 270-degree turn and the 0.9 lift, so the zeppelin child keeps
        // scale 1 and its own pose.
        GameObject parent = new GameObject("Parent_Zeppelin");

        SetScale(parent, 0.8f, 0.8f, 0.8f);
        SetPosition(parent, 0.0f, 0.9f, 0.0f);
        SetRotation(parent, 0.0f, 270.0f, 0.0f);

        GameObject child = Instantiate(GetPrefab("Cube 5/Zeppelin", "EX")) as GameObject;

        SetScale(child, 1.0f, 1.0f, 1.0f);
        SetParent(child, parent, false);

        child.AddComponent<Zeppelin>();

        // The capsule goes on the child, not on the wrapper, so it sits on the zeppelin model
        // itself.
        AddCapsuleCollider(child, new Vector3(0.0f, 0.0f, 0.0f), 0.5f, 2.5f, 2);

        return parent;

    }

    public GameObject GetEnvironment()
    {

        GameObject parent = new GameObject("EnvironmentZeppelin");

        // Range with int bounds excludes the maximum, so this gives 0 or 1, each equally likely.
        int random = Random.Range(0, 2);

        if (random == 0)
        {

            GameObject environment_airplane = Instantiate(GetPrefab("Cube 1/Airplane_Environment", "EX")) as GameObject;

            SetParent(environment_airplane, parent, false);

            SetPosition(environment_airplane, 0.0f, -0.61f, 0.08f);
            SetRotation(environment_airplane, 0.0f, 90.0f, 0.0f);
            SetScale(environment_airplane, 0.0909f, 0.0909f, 0.0909f);
        }
        else
        {

            GameObject environment_zeppelin = Instantiate(GetPrefab("Cube 5/Zeppelin_Environment", "EX")) as GameObject;

            SetParent(environment_zeppelin, parent, false);

            // Word Z
            SetPosition(environment_zeppelin, -0.02f, -0.6f, 0.02f);
            SetRotation(environment_zeppelin, 0.0f, -90.0f, 0.0f);
            SetScale(environment_zeppelin, 6.4f, 6.4f, 6.4f);

        }

        SetAudioEnvironment(parent, "Cube 2/Home/Home_Environment");

        return parent;

    }
}
