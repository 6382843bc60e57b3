/*
 * Sets up the xylophone letter. GetCharacter clones the instrument at half scale, shifts it
 * slightly left with no extra rotation and adds the Xylophone behaviour, which wires the keys.
 * GetEnvironment only places and scales its clone, with no audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Xylophone_Experience : Letter
{
    public void Awake()
    {
        this.wordId = "xylophone";
        this.cha = DataController.instance.GetTextNameCharacter(this.wordId)[0].ToString().ToUpper();
        this.SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = GameObject.Instantiate(obj);
        this.SetScale(character, .5f, .5f, .5f);
        this.SetPosition(character, -0.17f, 0, 0);
        this.SetRotation(character, 0, 0, 0);

        // Add Scripts
        character.AddComponent<Xylophone>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = GameObject.Instantiate(obj);

        // Here the position is set before the scale, unlike the other setups.
        this.SetPosition(environment, -0.011f, -0.659f, 0.024f);
        this.SetScale(environment, .234f, .234f, .234f);

        return environment;
    }
}
