using UnityEngine;

/// <summary>
/// Builds the hippopotamus scene of the letter H: the hippo walks around and talks
/// (Hippopotamus) in its pond environment.
/// </summary>
public class Hippopotamus_Experience : Letter
{
    void Awake()
    {
        wordId = "hippopotamus";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        if (obj == null)
            obj = GetExperiencePrefab("hippopotamus");

        GameObject character = Instantiate(obj);
        SetScale(character, 0.3f, 0.3f, 0.3f);
        SetPosition(character, 0f, 0.02f, 0f);
        SetRotation(character, 0f, 180f, 0f);
        AddBoxCollider(character, 1.5f, 1.2f, 2.5f, new Vector3(0f, 0.6f, 0f));
        character.AddComponent<Hippopotamus>();
        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        return CreateEnvironment(obj, "hippopotamus_environment");
    }
}
