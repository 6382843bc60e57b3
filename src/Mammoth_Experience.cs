/*
 * Sets up the mammoth letter. GetCharacter instantiates the animal at scale 0.75 with a sphere
 * collider and the Mammoth click handler. GetEnvironment instantiates the environment at a small
 * scale and adds a snow prefab as its child. It then starts the ambient clip taken from the
 * environment's own SoundsHandler.
 */
using UnityEngine;

public class Mammoth_Experience : Letter
{
    public void Awake()
    {
        wordId = "mammoth";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    // Experience Methods
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject PreFab = GameObject.Instantiate(obj) as GameObject;

        SetScale(PreFab, 0.75f, 0.75f, 0.75f);
        SetPosition(PreFab, 0f, 0f, 0f);
        SetRotation(PreFab, 0f, 180f, 0f);

        AddSphereCollider(PreFab, 0.7f, 0f, 0.5f, 0f);
        PreFab.AddComponent<Mammoth>();
        return PreFab;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = GameObject.Instantiate(obj) as GameObject;
        SetPosition(environment, -0.02f, -0.698f, 0f);
        // The environment prefab is scaled down to 0.0863 of its size.
        SetScale(environment, 0.0863f, 0.0863f, 0.0863f);
        SetRotation(environment, 0f, 180, 0f);

        // The snow object is parented to the environment, so it inherits that small scale and the
        // 180 degree turn.
        GameObject snow = GameObject.Instantiate(GetPrefab("Elements/Snow", "EX")) as GameObject;
        SetParent(snow, environment, false);
        SetPosition(snow, 1f, 25.1f, 3.2f);

        SoundsHandler s = environment.GetComponent<SoundsHandler>();
        // The clip comes from the environment instance, so that prefab must carry a SoundsHandler.
        SetAudioEnvironmenByClip(environment, s.GetSound("mammoth_environment"));

        return environment;
    }
}
