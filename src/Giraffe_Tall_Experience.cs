using UnityEngine;

/// <summary>
/// The giraffe as "tall": its word over a giraffe half again the size of Giraffe_Experience's,
/// placed as the scene's environment, with the giraffe's tap animations.
/// </summary>
public class Giraffe_Tall_Experience : Letter
{
    public void Awake()
    {
        wordId = "giraffe";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader el = GetComponentInParent<AsyncExperienceLoader>();
        GameObject env = new GameObject("Group");

        GameObject giraffe = Instantiate(el.bank.GetAsset<GameObject>("/Objects/giraffe"));
        SetParent(giraffe, env, false);
        SetScale(giraffe, 1.5f, 1.5f, 1.5f);
        SetPosition(giraffe, 0f, 0f, 0f);
        SetRotation(giraffe, 0, 180, 0);
        AddSphereCollider(giraffe, 0.67f, 0, 0.64f, 0);
        giraffe.AddComponent<Giraffe>();

        return env;
    }
}
