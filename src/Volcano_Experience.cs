/*
 * Sets up the volcano letter. Awake stores the word id, takes the first character of its localized
 * name in upper case, lifts the word by 0.7 and builds it. GetCharacter clones the given prefab,
 * scales it, turns it 180 degrees about Y and adds an offset box collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Volcano_Experience : Letter
{
    public void Awake()
    {
        this.wordId = "volcano";
        // Indexing [0] requires the localized name text to be non-empty.
        this.cha = DataController.instance.GetTextNameCharacter(this.wordId)[0].ToString().ToUpper();
        this.IncrementYPosition(0.7f);
        this.SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = GameObject.Instantiate(obj);
        this.SetScale(character, 0.6572f, 0.6572f, 0.6572f);
        this.SetPosition(character, 0f, .035f, .01f);
        this.SetRotation(character, 0, 180, 0);
        this.AddBoxCollider(character, 0.9f, 1.38f, 1.2f, new Vector3(0, 0.2f, -0.25f));
        return character;
    }
}
