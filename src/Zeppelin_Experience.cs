/*
 * Sets up the zeppelin letter experience. GetCharacter wraps the model in a "Parent_Zeppelin"
 * pivot that carries the scale, height and 270° turn, so the model keeps unit scale under it.
 * GetEnvironment picks placement by the prefab's name, treating any name that contains "airplane"
 * as an airplane and every other name as a cloud.
 */
using UnityEngine;

public class Zeppelin_Experience : Letter 
{
    public void Awake()
    {
        wordId = "zeppelin";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.7f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject parent = new GameObject("Parent_Zeppelin");

        SetScale(parent, 0.8f, 0.8f, 0.8f);
        SetPosition(parent, 0f, 0.9f, 0f);
        SetRotation(parent, 0f, 270f, 0f);

        GameObject zeppelin = Instantiate(obj) as GameObject;

        SetScale(zeppelin, 1f, 1f, 1f);
        SetParent(zeppelin, parent, false);

        zeppelin.AddComponent<Zeppelin>();

        AddCapsuleCollider(zeppelin, new Vector3(0f, 0f, 0f), 0.3f, 2f, 2);

        return parent;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = new GameObject("EnvironmentZeppelin");

        // Contains is case-sensitive, so a name with "Airplane" falls through to the cloud
        // placement.
        if (obj.name.Contains("airplane"))
        {
            GameObject airplane = Instantiate(obj) as GameObject;

            SetParent(airplane, environment, false);

            SetScale(airplane, 0.0909f, 0.0909f, 0.0909f);
            SetPosition(airplane, 0f, -0.61f, 0f);
            SetRotation(airplane, 0f, 90f, 0f);
        }
        else
        {
            GameObject cloud = Instantiate(obj) as GameObject;

            SetParent(cloud, environment, false);

            SetScale(cloud, 6.528f, 6.528f, 6.528f);
            SetPosition(cloud, 0f, -0.6f, 0.02f);
            SetRotation(cloud, 0f, -90f, 0f);
        }
        return environment;
    }
}
