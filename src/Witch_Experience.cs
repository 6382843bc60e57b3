/*
 * Sets up the witch letter, raising the word by 0.6. It builds a character scaled to 0.6 and
 * turned 180 degrees, with a tall box collider and the Witch behaviour. It also builds a scaled,
 * offset environment with ambient audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Witch_Experience : Letter
{
    public void Awake()
    {
        this.wordId = "witch";
        this.cha = DataController.instance.GetTextNameCharacter(this.wordId)[0].ToString().ToUpper();
        this.IncrementYPosition(0.6f);
        this.SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = GameObject.Instantiate(obj);
        this.SetScale(character, 0.6f, 0.6f, 0.6f);
        this.SetPosition(character, 0, 0f, 0);
        this.SetRotation(character, 0, 180, 0);

        // Add Colliders
        AddBoxCollider(character, 0.7f, 3f, 0.5f, new Vector3(0, 1, 0));

        // Add Scripts
        character.AddComponent<Witch>();

        return character;
    }

    /// <summary>
    /// The environment prefab must carry a SoundsHandler, because the ambient clip is read from the
    /// clone's "nnandu_environment" sound.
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
