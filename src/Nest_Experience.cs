using UnityEngine;

/// <summary>
/// Builds the nest scene of the letter N: the nest with three chickens that each play their own
/// animation and sound when touched (Nest, Chicken).
/// </summary>
public class Nest_Experience : Letter
{
    public void Awake()
    {
        wordId = "nest";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    /// <summary>
    /// obj is the nest body (nest_nest_body); the chickens are the prefabs nest_chicken_01..03.
    /// Chicken tells them apart by their clone names, so they keep them.
    /// </summary>
    public GameObject GetCharacter(GameObject obj = null)
    {
        if (obj == null)
            obj = GetExperiencePrefab("nest_nest_body");

        GameObject nest = Instantiate(obj);
        SetScale(nest, 0.15f, 0.15f, 0.15f);
        SetPosition(nest, 0f, 0.02f, 0f);
        SetRotation(nest, 0f, 180f, 0f);
        nest.AddComponent<Nest>();

        for (int i = 1; i <= 3; i++)
        {
            GameObject chicken = Instantiate(GetExperiencePrefab("nest_chicken_0" + i));
            SetParent(chicken, nest, false);
            // The three chickens sit side by side in the nest.
            SetPosition(chicken, (i - 2) * 0.8f, 0.5f, 0f);
            AddSphereCollider(chicken, 0.5f, 0f, 0.5f, 0f);
            chicken.AddComponent<Chicken>();
        }

        return nest;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        return CreateEnvironment(obj, "nest_environment");
    }
}
