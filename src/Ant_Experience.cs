/*
 * Sets up the ant word and builds two ants in one container, plus an environment with a looping
 * clip. The second ant is a copy of the first, made after the first has its collider and Ant
 * behaviour. It is then shrunk to 0.7, moved and rotated.
 */
using UnityEngine;

public class Ant_Experience: Letter
{
    public void Awake()
    {
        wordId = "ant";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = new GameObject("Container");

        GameObject model = Instantiate(obj) as GameObject;
        SetParent(model, character, false);
        SetScale(model, 1, 1 , 1);
        SetPosition(model, 0, 0 , 0);
        SetRotation(model, 0, 214.2f, 0);
        AddCapsuleCollider(model, new Vector3(0,0,0), 0.39f, 1.08f, 2);
        model.AddComponent<Ant>();
        
        // Copying the already configured model means model1 inherits the capsule collider and the
        // Ant component; only its placement is then overridden.
        GameObject model1 = Instantiate(model) as GameObject;
        SetParent(model1, character, false);
        SetScale(model1, 0.7f, 0.7f, 0.7f);
        SetPosition(model1, -0.76f, -0.72f , -0.177f);
        SetRotation(model1, -91.93f, -158.7f, 210.8f);
        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;
        SetScale(environment, 1.32f, 1.32f, 1.32f);
        SetPosition(environment, -0.03f, 0, 0.07f);
        SetRotation(environment, 0, 180, 0);
        // The clip comes from the environment's own SoundsHandler, so obj has to carry one that
        // knows this sound name.
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("elephant_environment"));
        return environment;
    }
}
