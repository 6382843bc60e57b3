/*
 * Sets up the pig letter experience and chooses the word by the last marker found:
 * marker_cal12_letter_ch selects pig_cl, and any other marker selects pig. GetCharacter clones the
 * pig and adds a sphere collider and the Pig behaviour. GetEnvironment clones the scene turned −90
 * degrees on Z, nests a water cube loaded from Resources inside it and plays the hippopotamus
 * clip.
 */
using UnityEngine;

public class Pig_Experience : Letter
{   
    public void Awake() {
        if (PleIQDataTrackable.trackableFound == "marker_cal12_letter_ch") {
            wordId = "pig_cl";
        } else {
            wordId = "pig";
        }
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 0.9f, 0.9f, 0.9f);
        SetPosition(objGame, 0.0f, 0.15f, 0.0f);
        SetRotation(objGame, 0f, 180f, 0);
        AddSphereCollider(objGame, 0.7f, 0f, 0.5f, 0);
        objGame.AddComponent<Pig>();
        return objGame;
    }

    public GameObject GetEnvironment(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 1.5f, 1.5f, 1.5f);
        SetPosition(objGame,0.0f, -0.5f, 0.0f);
        SetRotation(objGame, 0, 0f, -90f);
        GameObject aquarium = Instantiate(Resources.Load("Prefabs/Cube 2/water_cube_hippopotamus")) as GameObject;
        SetParent(aquarium, objGame, false);
        // Scale is set after parenting, and localScale is relative to the parent, so the water
        // cube ends up at 0.43 of the environment's scale of 1.5.
        aquarium.transform.localScale = new Vector3(0.43f, 0.43f, 0.43f);
        SetAudioEnvironmenByClip(objGame, objGame.GetComponent<SoundsHandler>().GetSound("hippopotamus_environment"));
        return objGame;
    }
}
