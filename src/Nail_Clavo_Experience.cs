/*
 * Sets up the nail letter. GetCharacter builds an empty container holding one nail with Nail_Clavo
 * and three clones of it at set offsets. It also holds a fifth nail made straight from the prefab
 * without that component. GetEnvironment instantiates and places the environment prefab.
 */
using UnityEngine;


public class Nail_Clavo_Experience : Letter
{
    public void Awake()
    {
        wordId = "nail_clavo";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    // Experience Methods
    public GameObject GetCharacter(GameObject obj = null)
    {
        var nailsObjects = new GameObject("Container");
        var nail = GameObject.Instantiate(obj) as GameObject;
        SetParent(nail, nailsObjects, false);

        SetScale(nail, 0.5f, 0.5f, 0.5f);
        SetPosition(nail, 0f, 0f, 0f);
        SetRotation(nail, 0f, 214.2f, 0f);
        // Added before cloning, so Instantiate copies Nail_Clavo into each of the three clones
        // below, and each clone's Start links its own child.
        nail.AddComponent<Nail_Clavo>();

        // Cloned from the configured nail rather than the prefab, so the clone also copies its
        // 214.2 degree rotation until SetRotation replaces it.
        var nailMove1 = GameObject.Instantiate(nail) as GameObject;
        SetParent(nailMove1, nailsObjects, false);

        SetScale(nailMove1, 0.5f, 0.5f, 0.5f);
        SetPosition(nailMove1, 0.41f, -0.37f, -0.7f);
        SetRotation(nailMove1, -90, 0f, -24);

        var nailMove2 = GameObject.Instantiate(nail) as GameObject;
        SetParent(nailMove2, nailsObjects, false);

        SetScale(nailMove2, 0.5f, 0.5f, 0.5f);
        SetPosition(nailMove2, 0.73f, -0.21f, 0f);
        SetRotation(nailMove2, 0f, 0f, -51.94f);

        var nailMove3 = GameObject.Instantiate(nail) as GameObject;
        SetParent(nailMove3, nailsObjects, false);

        SetScale(nailMove3, 0.5f, 0.5f, 0.5f);
        SetPosition(nailMove3, -0.78f, -0.27f, 0f);
        SetRotation(nailMove3, 0f, 0f, 32.61f);

        // Made from the prefab, not from nail, so it has no Nail_Clavo. If its first child has
        // Nail_Clavo_Move, that component's nailMain stays null and its clicks do nothing.
        var nailFixed = GameObject.Instantiate(obj) as GameObject;
        SetParent(nailFixed, nailsObjects, false);

        SetScale(nailFixed, 0.5f, 0.5f, 0.5f);
        SetPosition(nailFixed, -0.140f, 0.053f, -0.336f);
        SetRotation(nailFixed, 0, 0, 81);

        // The container is returned with its own default transform, and the five nails are placed
        // relative to it.
        return nailsObjects;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var ENV = GameObject.Instantiate(obj) as GameObject;
        SetPosition(ENV, -0.011f, -0.659f, 0.024f);
        SetScale(ENV, 0.234f, 0.234f, 0.234f);

        return ENV;
    }
}
