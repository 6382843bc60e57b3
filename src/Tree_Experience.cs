/*
 * Sets up the tree letter. Awake raises the letter by 0.65 on Y, and GetCharacter only clones and
 * places the prefab, adding no collider or behaviour. GetEnvironment clones the environment and
 * gives it the nnandu_environment clip from its own SoundsHandler.
 */
using UnityEngine;

public class Tree_Experience : Letter {

    public void Awake() {
        wordId = "tree";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.65f);


        // Set letter world
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject g = Instantiate(obj);
        SetScale(g, 0.3f, 0.3f, 0.3f);
        SetPosition(g, 0, -0.09f, 0.126f);
        SetRotation(g, 0, -157, 0);

        return g;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject g = Instantiate(obj);
        SetScale(g, 0.39f, 0.39f, 0.39f);
        SetPosition(g, 0, -0.89f, 0.13f);
        SetRotation(g, 0, 180, 0);
        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));
        return g;
    }

}
