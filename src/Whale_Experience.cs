/*
 * Sets up the whale letter and builds its character. The cloned prefab is scaled to 0.75, turned
 * 180 degrees about Y and given a capsule collider. It also gets the Whale behaviour and a water
 * background display tied to a named trackable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Whale_Experience : Letter
{
    public void Awake()
    {
        this.wordId = "whale";
        this.cha = DataController.instance.GetTextNameCharacter(this.wordId)[0].ToString().ToUpper();
        this.SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = GameObject.Instantiate(obj);
        this.SetScale(character, .75f, .75f, .75f);
        this.SetPosition(character, 0, 0, 0);
        this.SetRotation(character, 0, 180, 0);

        // Add Colliders
        AddCapsuleCollider(character, new Vector3(0f, -0.21f, -0.11f), 0.6f, 3.6f, 2);

        // Add Scripts
        character.AddComponent<Whale>();
        // The water background is bound to the "cube_01_letter_b" trackable with index 0.
        WaterBackgroundDisplay waterBackground = character.AddComponent<WaterBackgroundDisplay>();
        waterBackground.SetNameTrackable("cube_01_letter_b", 0);

        return character;
    }
}
