/*
 * Sets up the Ludo letter. Awake sets the word id and cha. GetCharacter instantiates the board at
 * scale 1.3, turns it 180 degrees, and adds a box collider and the Ludo click handler.
 * GetEnvironment instantiates and places the environment prefab.
 */
using UnityEngine;

public class Ludo_Experience : Letter
{
    public void Awake()
    {
        wordId = "ludo";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    // Experience Methods
    public GameObject GetCharacter(GameObject obj = null)
    {
        var ludo = GameObject.Instantiate(obj) as GameObject;

        SetScale(ludo, 1.3f, 1.3f, 1.3f);
        SetPosition(ludo, 0f, 0f, 0f);
        SetRotation(ludo, 0f, 180f, 0f);
        // The box collider is thin in the middle axis, 1 by 0.25 by 1, centred on the origin.
        AddBoxCollider(ludo, 1f, 0.25f, 1f, new Vector3(0f, 0f, 0f));
        ludo.AddComponent<Ludo>();

        return ludo;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var ENV = GameObject.Instantiate(obj) as GameObject;
        SetPosition(ENV, -0.011f, -0.659f, 0.024f);
        SetScale(ENV, 0.234f, 0.234f, 0.234f);

        return ENV;
    }
}
