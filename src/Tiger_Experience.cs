/*
 * Sets up the tiger letter. Awake raises the letter by 0.5 on Y, GetCharacter clones the prefab at
 * unit scale facing 180 degrees with a collider and a Tiger behaviour, and GetEnvironment places
 * the environment clone with an ambient clip.
 */
using UnityEngine;

public class Tiger_Experience : Letter {

    public void Awake() {
        wordId = "tiger";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.5f);

        // Set letter world
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject g = Instantiate(obj);
        SetScale(g, 1, 1, 1);
        SetPosition(g, 0, 0, 0);
        SetRotation(g, 0, 180, 0);
        AddSphereCollider(g, 0.7f, 0, 0.5f, 0);

        g.AddComponent<Tiger>();
        return g;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject g = Instantiate(obj);
        SetScale(g, 1.32f, 1.32f, 1.32f);
        SetPosition(g, -0.03f, 0, 0.07f);
        SetRotation(g, 0, 180, 0);
        // The clip is fetched from the clone's own SoundsHandler, keyed elephant_environment.
        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("elephant_environment"));
        return g;
    }

}
