/*
 * Sets up the sun letter. GetCharacter clones the prefab at 2.3 scale with no rotation and adds
 * only a water background tied to the cube_04_letter_s trackable, with no collider or behaviour
 * component.
 */
using UnityEngine;

public class Sun_Experience : Letter {


    public void Awake() {

        wordId = "sun";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        // Set letter world
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject g = Instantiate(obj);
        SetScale(g, 2.3f, 2.3f, 2.3f);
        SetPosition(g, 0, -0.5f, 0);
        SetRotation(g, 0, 0, 0);

        WaterBackgroundDisplay waterBackground = g.AddComponent<WaterBackgroundDisplay>();
        waterBackground.SetNameTrackable("cube_04_letter_s", 1);

        return g;
    }

}
