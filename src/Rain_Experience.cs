/*
 * Sets up the rain letter entry: the character is the given prefab with only a collider and a Rain
 * behaviour, and the environment is an empty group holding a mountain clone plus rain and cloud
 * prefabs loaded through GetPrefab.
 */
using UnityEngine;

public class Rain_Experience : Letter
{
    public void Awake()
    {
        wordId = "rain";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        var trans = Instantiate(obj);
        AddSphereCollider(trans, 0.58f, 0, 0.68f);
        trans.AddComponent<Rain>();

        return trans;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        // Parenting all three parts under this group means moving or destroying the group moves or
        // destroys them together.
        var environmentGroup = new GameObject();
        SetScale(environmentGroup, 1, 1, 1);
        SetPosition(environmentGroup, 0, -0.5f, 0);
        SetRotation(environmentGroup, 0, 0, 0);

        var mountain = Instantiate(obj);
        SetParent(mountain, environmentGroup, false);
        SetScale(mountain, 0.0909f, 0.0909f, 0.0909f);
        SetPosition(mountain, 0f, -0.61f, 0f);
        SetRotation(mountain, 0f, 90f, 0f);


        // The as cast yields null if GetPrefab returns something other than a GameObject.
        var rainEnv = Instantiate(GetPrefab("Elements/Rain", "EX")) as GameObject;
        SetParent(rainEnv, environmentGroup, false);
        SetPosition(rainEnv, 0f, 1.3f, -0.16f);
        SetRotation(rainEnv, 180f, 90f, 180f);

        var clouds = Instantiate(GetPrefab("Elements/Clouds_Airplane", "EX")) as GameObject;
        SetParent(clouds, environmentGroup, false);
        SetScale(clouds, 0.2f, 0.2f, 0.2f);
        SetPosition(clouds, 0f, 1f, 0.1f);
        SetRotation(clouds, 78f, 52f, 67.5f);

        return environmentGroup;
    }
}
