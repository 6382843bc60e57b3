/*
 * Sets up the mouse letter. GetCharacter instantiates the mouse at unit scale, turned 180 degrees,
 * with a sphere collider and the Mouse behaviour. GetEnvironment scales and places the environment
 * prefab and starts an ambient clip taken from its SoundsHandler.
 */
using UnityEngine;

public class Mouse_Experience : Letter
{
    public void Awake()
    {
        wordId = "mouse";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    // Experience Methods
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject PreFab = GameObject.Instantiate(obj) as GameObject;

        SetScale(PreFab, 1f, 1f, 1f);
        SetPosition(PreFab, 0f, 0f, 0f);
        SetRotation(PreFab, 0f, 180f, 0f);
        AddSphereCollider(PreFab, 0.7f, 0f, 0.5f, 0f);
        PreFab.AddComponent<Mouse>();

        return PreFab;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = GameObject.Instantiate(obj) as GameObject;
        SetScale(environment, 0.39f, 0.39f, 0.39f);
        SetPosition(environment, 0f, -0.89f, 0.13f);
        SetRotation(environment, 0, 180, 0);
        SoundsHandler s = environment.GetComponent<SoundsHandler>();
        // The ambient clip is looked up by the name nnandu_environment in the environment
        // instance's SoundsHandler.
        SetAudioEnvironmenByClip(environment, s.GetSound("nnandu_environment"));
        return environment;
    }
}
