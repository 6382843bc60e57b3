/*
 * Sets up the star letter. Awake reads the word data and shifts the letter by -0.5 on Y before
 * SetWord, and GetCharacter clones the prefab at 0.4 scale with a collider, a Star behaviour and a
 * water background.
 */
using UnityEngine;

public class Star_Experience : Letter {
    public void Awake() {
        wordId = "star";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(-0.5f);

        // Set letter world
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject g = Instantiate(obj);
        SetScale(g, 0.4f, 0.4f, 0.4f);
        SetPosition(g, 0, -0.4f, 0);
        SetRotation(g, 0, -180, 0);
        AddSphereCollider(g, 1.1f, 0, 0.50f, 0);
        g.AddComponent<Star>();
        
        WaterBackgroundDisplay waterBackground = g.AddComponent<WaterBackgroundDisplay>();
        // The background follows a different trackable in standard AR mode than in other modes.
        if (DataController.instance.InStandardARMode()) {
            waterBackground.SetNameTrackable("cube_01_letter_e", 1);
        } else {
            waterBackground.SetNameTrackable("marker_jcs2_24_star", 1);
        }
        return g;
    }
}
