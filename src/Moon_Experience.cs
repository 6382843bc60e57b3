/*
 * Sets up the moon letter. GetCharacter instantiates the moon and attaches WaterBackgroundDisplay
 * tied to the trackable name "cube_03_letter_l" with index 1. It then places the moon, adds a
 * capsule collider centred 1.5 up, and adds the empty Moon component.
 */
using UnityEngine;

public class Moon_Experience : Letter
{
    public void Awake()
    {
        wordId = "moon";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        var moon = GameObject.Instantiate(obj) as GameObject;
        moon.AddComponent<WaterBackgroundDisplay>().SetNameTrackable("cube_03_letter_l", 1);
        SetScale(moon, 1, 1f, 1f);
        SetPosition(moon, 0f, 0f, 0f);
        SetRotation(moon, 0f, -180f, 0f);
        AddCapsuleCollider(moon, new Vector3(0, 1.5f, 0), 0.8f, 3, 1);
        moon.AddComponent<Moon>();

        return moon;
    }
}
