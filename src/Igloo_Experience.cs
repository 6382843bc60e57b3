/*
 * Registers the igloo word on wake and builds two pieces: the clickable igloo character with an
 * Igloo behaviour, and an environment from the supplied prefab. The environment has two of its
 * children hidden, a snow prefab attached and its ambient clip set.
 */
using UnityEngine;

public class Igloo_Experience : Letter
{

    public void Awake()
    {

        wordId = "igloo";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter(GameObject obj = null)
    {

        GameObject character = Instantiate(obj) as GameObject;

        SetScale(character, 0.005f, 0.005f, 0.005f);
        SetPosition(character, 0f, 0f, 0.05f);
        AddSphereCollider(character, 0.6f, 0f, 0.5f, 0f);
        SetRotation(character, 0f, 180f, 0f);
        character.AddComponent<Igloo>();

        return character;

    }

    public GameObject GetEnvironment(GameObject obj = null)
    {

        GameObject g = Instantiate(obj) as GameObject;

        SetPosition(g, -0.02f, -0.698f, 0f);
        SetScale(g, 0.0863f, 0.0863f, 0.0863f);
        SetRotation(g, 0f, 180f, 0f);

        // Transform.Find returns null for a missing child, so these lines throw if the prefab
        // lacks either name.
        g.transform.Find("yeti_environment_cave").gameObject.SetActive(false);
        g.transform.Find("SightWordController").gameObject.SetActive(false);

        GameObject snow = Instantiate(GetPrefab("Elements/Snow", "EX")) as GameObject;
        // Parenting with worldPositionStays false keeps the snow's local values, so the snow takes
        // on g's 0.0863 scale.
        SetParent(snow, g, false);
        SetPosition(snow, 1f, 25.1f, 3.2f);

        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("yeti_environment"));

        return g;

    }

}
