/*
 * Registers the "cupcake" word in Awake; GetCharacter clones the character prefab and always adds
 * the Cupcake actor.
 */
using ExperienceActors;
using UnityEngine;

public class Cupcake_Experience : Letter
{

    private void Awake()
    {
        wordId = "cupcake";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj);
        // Only in challenge mode is the clone rescaled, moved to y -1, turned and given a
        // collider; otherwise the prefab's own transform is kept, and taps reach Cupcake only if
        // the prefab already has a collider.
        if (PleIQARController.arInChallenge) {SetScale(character, 1f, 1f, 1f);
            SetPosition(character, 0f, -1f, 0f);
			SetRotation(character, 0f, 180f, 0);
			AddSphereCollider(character, 0.5f, 0f, 0.5f); }
        character.AddComponent<Cupcake>();

        return character;
    }
}
