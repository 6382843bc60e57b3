/*
 * Sets up the "cloud" word and wraps the supplied prefab in an "Environment" parent. It adds a
 * Cloud component and a sphere collider so the cloud reacts to clicks, then returns the parent.
 */
using UnityEngine;

public class Cloud_Experience : Letter
{
    private void Awake()
    {
        wordId = "cloud";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetEnvironment(GameObject obj = null)
    { 
        // The wrapper keeps the clone's scale, position and rotation local, separate from whatever
        // transform the caller gives the returned parent.
        GameObject parent = new GameObject("Environment");

        GameObject environment = Instantiate(obj);
        environment.AddComponent<Cloud>();
        SetParent(environment, parent, false);
        SetScale(environment, 0.2f, 0.2f, 0.2f);
        SetPosition(environment, 0.3f, -0.5f, 0.1f);
        SetRotation(environment, 0f, -190f, 0f);
        AddSphereCollider(environment, 5.0f, 0, 0, 0);

        return parent;
    }
}
