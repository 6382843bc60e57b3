/*
 * Sets up the trumpet letter. Awake raises the letter by 0.6 on Y, GetCharacter clones the prefab
 * with an offset collider and a Trumpet behaviour, and GetEnvironment only positions and scales
 * its clone, leaving rotation and audio as the prefab has them.
 */
using UnityEngine;

public class Trumpet_Experience : Letter {

    public void Awake() {
        wordId = "trumpet";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.6f);

        // Set letter world
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject g = Instantiate(obj);
        SetScale(g, 0.4f, 0.4f, 0.4f);
        SetPosition(g, 0, 0.67f, 0f);
        SetRotation(g, 0, 180, 0);
        AddSphereCollider(g, 1.25f, -0.15f, 0.04f, 0);

        g.AddComponent<Trumpet>();
        return g;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject g = Instantiate(obj);
        SetPosition(g, -0.011f, -0.659f, 0.024f);
        SetScale(g, 0.234f, 0.234f, 0.234f);
        return g;
    }

}
