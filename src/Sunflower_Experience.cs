/*
 * Sets up the sunflower letter. Awake raises the letter by 0.5 on Y before SetWord, GetCharacter
 * clones a small-scaled prefab with a collider and a Sunflower behaviour, and GetEnvironment
 * clones the environment prefab with its flower ambient clip.
 */
using UnityEngine;

public class Sunflower_Experience : Letter {

    public void Awake() {
        wordId = "sunflower";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.5f);

        // Set letter world
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject g = Instantiate(obj);
        SetScale(g, 0.199f, 0.199f, 0.199f);
        SetPosition(g, 0, -0.078f, 0f);
        SetRotation(g, 0, 179.6f, 0);
        AddSphereCollider(g, 3.192f, 0, 2.86f, 0.05f);
        g.AddComponent<Sunflower>();
        return g;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject g = Instantiate(obj);
        SetScale(g, 0.4111f, 0.4111f, 0.4111f);
        SetPosition(g, 0, -0.41f, 0);
        SetRotation(g, 0, 180, 0);
        // The clip comes from the environment clone's own SoundsHandler, so the environment prefab
        // must carry one.
        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("flower_environment"));
        return g;
    }

}
