/*
 * Registers the jaguar word and builds the Jaguar character with a sphere collider, plus an
 * environment from the supplied prefab with its own ambient clip. For Spanish, two of the
 * environment's sight-word controllers are switched off.
 */
using UnityEngine;

public class Jaguar_Experience : Letter
{

	void Awake()
	{

        wordId = "jaguar";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter(GameObject obj = null)
    {

        GameObject character = Instantiate(obj) as GameObject;

        SetScale(character, 3.337f, 3.337f, 3.337f);
        SetPosition(character, 0.037f, 0.037f, -0.263f);
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 0.13f, 0f, 0.14f, 0f);
        character.AddComponent<Jaguar>();

        return character;

    }

    public GameObject GetEnvironment(GameObject obj = null)
    {

        GameObject g = Instantiate(obj) as GameObject;

        SetScale(g, 1.399f, 1.399f, 1.399f);
        SetPosition(g, 0f, -0.57f, 0.058f);
        SetRotation(g, 0f, 180f, 0f);

        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("jaguar_environment"));

        // Transform.Find returns null for a missing name, so when the language is ES the prefab
        // must contain both children or this throws.
        if (DataController.lang == DataController.LANGUAGE.ES)
        {

            g.transform.Find("SightWordController (1)").gameObject.SetActive(false);
            g.transform.Find("SightWordController (2)").gameObject.SetActive(false);

        }

        return g;

    }

}
