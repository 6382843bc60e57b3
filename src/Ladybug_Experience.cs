/*
 * Chooses between two word ids on wake, then builds the Ladybug character and an environment. In
 * an AR challenge the character is returned as is. Otherwise the same setup is wrapped in a new
 * container that shrinks and lifts it.
 */
using UnityEngine;

public class Ladybug_Experience : Letter
{

    void Awake()
    {
        // FromMX selects the ladybug_mx text entry; every other case uses ladybug.
        if (DataController.instance.FromMX())
        {
            wordId = "ladybug_mx";
        }
        else
        {
            wordId = "ladybug";
        }

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter(GameObject obj = null)
    {

        GameObject character = Instantiate(obj) as GameObject;

        if (PleIQARController.arInChallenge)
        {

            SetScale(character, 1f, 1f, 1f);
            SetPosition(character, 0f, -1f, 0f);
            SetRotation(character, 0f, 180f, 0f);
            AddSphereCollider(character, 0.45f, 0f, 0.2f, 0f);
            character.AddComponent<Ladybug>();

            return character;

        }

        SetScale(character, 1f, 1f, 1f);
        SetPosition(character, 0f, -1f, 0f);
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 0.45f, 0f, 0.2f, 0f);
        character.AddComponent<Ladybug>();

        // Parenting with worldPositionStays false keeps the character's local values, so the
        // container scales and offsets them: scale 1 × 0.6 = 0.6, Y 0.68 + 0.6 × (−1) = 0.08, and
        // Z −0.066.
        GameObject container = new GameObject("ladybug_containe");
        character.transform.SetParent(container.transform, false);

        SetScale(container, 0.6f, 0.6f, 0.6f);
        SetPosition(container, 0f, 0.68f, -0.066f);

        return container;

    }

    public GameObject GetEnvironment(GameObject obj = null)
    {

        GameObject g = Instantiate(obj) as GameObject;

        SetScale(g, 0.39f, 0.39f, 0.39f);
        SetPosition(g, 0f, -0.89f, 0.13f);
        SetRotation(g, 0f, 180f, 0f);

        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));

        return g;

    }

}
