/*
 * Registers the spaceship word and builds the spaceship character from a given prefab. Placement,
 * a collider and a WaterBackgroundDisplay on marker index 1 are applied only while an AR challenge
 * runs. Otherwise the clone keeps its prefab transform and gets no collider here. The Spaceship
 * behaviour is added in both cases.
 */
using UnityEngine;

public class Spaceship_Experience : Letter
{
    void Awake()
    {
        wordId = "spaceship";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject spaceship = Instantiate(obj) as GameObject;
        if(PleIQARController.arInChallenge)
        {
            SetScale(spaceship, 0.9f, 0.9f, 0.9f);
            SetPosition(spaceship, 0f, -1f, 0f);
            SetRotation(spaceship, 0f, 180f, 0f);
            AddSphereCollider(spaceship, 1.5f, -0.18f, 1f, -0.13f);
            WaterBackgroundDisplay background = spaceship.AddComponent<WaterBackgroundDisplay>();
            background.SetNameTrackable("marker_calbenix_apla3", 1);
        }
        spaceship.AddComponent<Spaceship>();
        return spaceship;
    }

}
