using UnityEngine;

/// <summary>
/// Builds the guitar scene of the letter G: the guitar sits in its open case, the case opens and
/// closes on touch (Guitar_Case) and the guitar plays chords on touch (Guitar).
/// </summary>
public class Guitar_Experience : Letter
{
    void Awake()
    {
        wordId = "guitar";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    /// <summary>
    /// obj is the guitar prefab (guitar_ar); without it the guitar and case prefabs are looked up
    /// by name. The case is the root: Guitar reads the animator of guitar_ar and the sounds of the
    /// case, and Guitar_Case the animator of the case.
    /// </summary>
    public GameObject GetCharacter(GameObject obj = null)
    {
        if (obj == null)
            obj = GetExperiencePrefab("guitar_ar");

        GameObject guitarCase = Instantiate(GetExperiencePrefab("guitar_case"));
        SetScale(guitarCase, 0.5f, 0.5f, 0.5f);
        SetPosition(guitarCase, 0f, 0.05f, 0f);
        SetRotation(guitarCase, 0f, 180f, 0f);
        GameObject caseBody = guitarCase.transform.GetChild(0).gameObject;
        AddBoxCollider(caseBody, 1.2f, 0.4f, 0.6f, Vector3.zero);
        caseBody.AddComponent<Guitar_Case>();

        GameObject guitar = Instantiate(obj);
        SetParent(guitar, guitarCase, false);
        GameObject guitarBody = guitar.transform.GetChild(0).gameObject;
        AddBoxCollider(guitarBody, 1f, 0.3f, 0.4f, Vector3.zero);
        guitarBody.AddComponent<Guitar>();

        return guitarCase;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        if (obj == null)
            obj = GetExperiencesAssetsGeneric<GameObject>("guitar_environment", "/");

        GameObject environment = Instantiate(obj);
        SetScale(environment, 0.232f, 0.232f, 0.232f);
        SetPosition(environment, 0f, -0.021f, 0.01f);
        SetRotation(environment, 0f, 180f, 0f);
        return environment;
    }
}
