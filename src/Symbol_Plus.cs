using UnityEngine;

/// <summary>
/// The turning plus symbol. Symbol_Multiply, Symbol_Divide and Symbol_Equal are built the same way
/// and differ only in their experience (ExperienceId).
/// </summary>
public class Symbol_Plus : Letter {
    private void Awake()
    {
        cha = null;
        SetExperience(ExperienceId(), TYPE_EXP.SYMBOL, WORD_FROM.TEXT_WORD);
        IncrementYPosition(0.6f);
    }

    protected virtual string ExperienceId()
    {
        return "addition";
    }

    /// <summary>
    /// Builds the turning symbol from the given prefab, with a BoxCollider for touches.
    /// </summary>
    public GameObject GetCharacter(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab) as GameObject;
        SetScale(obj, 1.0f, 1.0f, 1.0f);
        SetPosition(obj, 0.0f, 0.5f, 0.0f);
        SetRotation(obj, 0.0f, 0.0f, 0.0f);
        obj.AddComponent<Animator>();
        SetAnimator(obj, "Animations/symbol_rotation");
        obj.AddComponent<BoxCollider>();
        return obj;
    }

    public GameObject GetEnvironment()
    {
        GameObject env = Instantiate(GetPrefab("Cube 8/Hub_Symbol", "EX")) as GameObject;
        SetScale(env, 0.46f, 0.46f, 0.46f);
        SetPosition(env, 0.0f, 0.0f, 0.0f);
        return env;
    }
}
