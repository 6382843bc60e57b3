/*
 * Sets up the octopus letter experience. Awake sets the word id, takes the upper-cased first
 * character of that word's text name as cha, raises the Y position and sets the word. GetCharacter
 * and GetEnvironment each clone the prefab passed in and place it with a fixed scale, position and
 * rotation. The character also gets a water background, a sphere collider and the Octopus
 * behaviour, and the environment gets an ambient clip.
 */
using UnityEngine;

public class Octopus_Experience : Letter
{
    public void Awake() {
        wordId = "octopus";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.8f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 1, 1, 1);
        SetPosition(objGame, 0.0f, 0.8f, -0.33f);
        SetRotation(objGame, 0, 180f, 0);
        objGame.AddComponent<WaterBackgroundDisplay>().SetNameTrackable("cube_04_letter_p", 0);
        AddSphereCollider(objGame, 0.45f, 0, 0.25f, 0);
        objGame.AddComponent<Octopus>();
        return objGame;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject objGame = (GameObject) Instantiate(obj);
        SetScale(objGame, 0.798f, 0.798f, 0.798f);
        SetPosition(objGame, 0.0f, -0.62f, -0.01f);
        SetRotation(objGame, 0, 180f, 0);

        if (!DataController.instance.InStandardARMode())
        {
            // Outside standard AR mode, the second and third children of the third child are
            // removed. Destroy takes effect at the end of the frame, so GetChild(2) still finds
            // the original third child after child 1 is queued for removal.
            GameObject environment = objGame.transform.GetChild(2).transform.gameObject;
            Destroy(environment.transform.GetChild(1).gameObject);
            Destroy(environment.transform.GetChild(2).gameObject);
        }
        SetAudioEnvironmenByClip(objGame, objGame.GetComponent<SoundsHandler>().GetSound("turtle_environment"));
        return objGame;
    }
}
