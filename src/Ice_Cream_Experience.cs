/*
 * Sets the letter data for the word id ice_cream on wake and builds the touchable Ice_Cream
 * character; its scale, position, rotation and collider are set only while an AR challenge is
 * running.
 */
using UnityEngine;

public class Ice_Cream_Experience : Letter
{

    void Awake()
    {

        wordId = "ice_cream";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter(GameObject obj = null)
    {

        GameObject character = Instantiate(obj) as GameObject;

        if (PleIQARController.arInChallenge)
        {

            SetScale(character, 1.25f, 1.25f, 1.25f);
            SetPosition(character, 0f, -1f, 0f);
            SetRotation(character, 0f, 180f, 0f);

            AddSphereCollider(character, 0.45f, 0f, 0.2f, 0f);

        }

        character.AddComponent<Ice_Cream>();

        return character;

    }

}
