/*
 * Registers the letter U and builds a unicorn model plus a separate cloud environment. The touch
 * collider and the Unicorn behaviour go three levels deep, on the Spine_joint2 joint, rather than
 * on the model's root.
 */
using UnityEngine;

public class Letter_U : Letter
{

    void Awake()
    {

        this.cha = "U";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        IncrementYPosition(0.8f);

    }

    public GameObject GetCharacter()
    {

        var letter_u = Instantiate(GetPrefab("Cube 5/Unicorn", "EX")) as GameObject;

        SetScale(letter_u, 0.97f, 0.97f, 0.97f);
        SetPosition(letter_u, 0.0f, 0.0f, 0.0f);
        SetRotation(letter_u, 0.0f, 180.0f, 0.0f);

        // If any joint name is missing, Find returns null and the following .gameObject access
        // throws.
        var l0 = letter_u.transform.Find("JOINTS").gameObject;
        var l1 = l0.transform.Find("COG").gameObject;
        var l2 = l1.transform.Find("Spine_joint2").gameObject;

        BoxCollider boxCollider = l2.AddComponent<BoxCollider>();

        boxCollider.center = new Vector3(0.0f, -0.2f, 0.0f);
        // The box is 1.2 wide and 1.2 tall but only 0.4 deep, and its centre sits 0.2 below the
        // joint.
        boxCollider.size = new Vector3(1.2f, 1.2f, 0.40f);

        l2.AddComponent<Unicorn>();

        return letter_u;


    }

    public GameObject GetEnvironment()
    {

        var environment = Instantiate(GetPrefab("Elements/Clouds_unicorn", "EX")) as GameObject;

        SetScale(environment, 0.20f, 0.20f, 0.20f);
        SetPosition(environment, 0.24f, -0.2f, -0.16f);
        SetRotation(environment, -90.0f, 150.0f, 0.0f);

        return environment;

    }

}
