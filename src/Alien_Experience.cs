/*
 * Sets up the alien word and returns a copy of obj with the Alien behaviour attached. Only in a
 * challenge is the copy enlarged to 1.65, lowered by 1, turned 180 degrees and given a sphere
 * collider.
 */
using UnityEngine;

public class Alien_Experience: Letter
{
    private void Awake()
    {
        wordId = "alien";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj);
        if (PleIQARController.arInChallenge)
        {
            SetScale(character, 1.65f, 1.65f, 1.65f);
            SetPosition(character, 0.0f, -1f, 0);
            SetRotation(character, 0,180,0);
            AddSphereCollider(character, 0.88f, 0, 0.78f, 0);
        }
        character.AddComponent<Alien>();
        return character;
    }
}
