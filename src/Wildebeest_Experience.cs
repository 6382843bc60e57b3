/*
 * Sets up the wildebeest letter, raising the word by 0.4. It builds a character that is scaled,
 * lifted and turned 180 degrees, with a sphere collider and the Wildebeest behaviour. It also
 * builds a scaled, offset environment with ambient audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wildebeest_Experience : Letter
{
    public void Awake()
    {
        this.wordId = "wildebeest";
        this.cha = DataController.instance.GetTextNameCharacter(this.wordId)[0].ToString().ToUpper();
        this.IncrementYPosition(0.4f);
        this.SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = GameObject.Instantiate(obj);
        this.SetScale(character, .7f, .7f, .7f);
        this.SetPosition(character, 0, 0.48f, 0);
        this.SetRotation(character, 0, 180, 0);

        // Add Colliders
        AddSphereCollider(character, 0.8f, 0, 0.15f, 0);

        // Add Scripts
        character.AddComponent<Wildebeest>();

        return character;
    }

    /// <summary>
    /// The environment prefab must carry a SoundsHandler, because its "nnandu_environment" sound is
    /// looked up on the clone to set the ambient clip.
    /// </summary>
    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = GameObject.Instantiate(obj);
        this.SetScale(environment, 0.39f, 0.39f, 0.39f);
        this.SetPosition(environment, 0f, -0.89f, 0.13f);
        this.SetRotation(environment, 0, 180, 0);

        // Add Audio
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));

        return environment;
    }
}
