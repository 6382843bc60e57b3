/*
 * Sets up the wombat letter, raising the word by 0.5. It builds a character scaled to 0.3 and
 * turned 180 degrees, with a raised sphere collider and the Wombat behaviour. It also builds an
 * environment with the same placement and ambient sound as the other animal letters.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wombat_Experience : Letter
{
    public void Awake()
    {
        this.wordId = "wombat";
        this.cha = DataController.instance.GetTextNameCharacter(this.wordId)[0].ToString().ToUpper();
        this.IncrementYPosition(0.5f);
        this.SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = GameObject.Instantiate(obj);
        this.SetScale(character, 0.3f, 0.3f, 0.3f);
        this.SetPosition(character, 0, 0, 0);
        this.SetRotation(character, 0, 180, 0);

        // Add Colliders
        AddSphereCollider(character, 0.7f, 0, 0.5f, 0);

        // Add Scripts
        character.AddComponent<Wombat>();

        return character;
    }

    /// <summary>
    /// The environment clone needs a SoundsHandler, whose "nnandu_environment" clip becomes its
    /// ambient audio.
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
