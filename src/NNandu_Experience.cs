/*
 * Sets up the nnandu letter. GetCharacter instantiates the bird at scale 0.15, nudged up and
 * forward, and adds a sphere collider and the NNandu behaviour. GetEnvironment scales and places
 * the environment prefab and starts its ambient clip, looked up by name.
 */
using UnityEngine;

public class NNandu_Experience : Letter
{
    public void Awake()
    {
        wordId = "nnandu";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    /***************************/
    /** Character Experience (Personaje Realidad Aumentada)  **/

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject PreFab = GameObject.Instantiate(obj) as GameObject;

        // The collider added below sits on this object, so its values are in local units that the
        // 0.15 scale shrinks in world space.
        SetScale(PreFab, 0.15f, 0.15f, 0.15f);
        SetPosition(PreFab, 0f, 0.02f, 0.12f);
        SetRotation(PreFab, 0f, 180f, 0f);

        AddSphereCollider(PreFab, 2.5f, 0f, 3.5f, 0f);
        PreFab.AddComponent<NNandu>();
        return PreFab;
    }

    /***************************/
    /** Environment Experience (Entorno Realidad Aumentada)  **/

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = GameObject.Instantiate(obj) as GameObject;
        SetScale(environment, 0.39f, 0.39f, 0.39f);
        SetPosition(environment, 0f, -0.89f, 0.13f);
        SetRotation(environment, 0, 180, 0);
        SoundsHandler s = environment.GetComponent<SoundsHandler>();
        // The clip comes from the environment instance, so that prefab must carry a SoundsHandler.
        SetAudioEnvironmenByClip(environment, s.GetSound("nnandu_environment"));
        return environment;
    }
}
