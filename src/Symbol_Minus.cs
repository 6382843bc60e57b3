/*
 * Sets up the subtraction symbol: Awake registers it as a text-word symbol and adds 0.6 to its
 * height. GetCharacter clones the prefab with a rotation animation, a box collider and Minus, and
 * GetEnvironment builds the symbol hub at the 0.46 hub scale.
 */
using UnityEngine;

public class Symbol_Minus : Letter {
    private void Awake()
    {
        cha = null;
        SetExperience("subtraction", TYPE_EXP.SYMBOL, WORD_FROM.TEXT_WORD);
        IncrementYPosition(0.6f);
    }

    public GameObject GetCharacter(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab) as GameObject;
        SetScale(obj, 1.0f, 1.0f, 1.0f);
        SetPosition(obj, 0.0f, 0.5f, 0.0f);
        SetRotation(obj, 0.0f, 0.0f, 0.0f);
        obj.AddComponent<Animator>();
        SetAnimator(obj, "Animations/symbol_rotation");
        obj.AddComponent<BoxCollider>();
        obj.AddComponent<Minus>();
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
