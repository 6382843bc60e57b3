/*
 * Sets up the donut letter experience. GetCharacter clones the prefab, enlarges it to 1.3 and
 * drops it one unit only while the AR controller reports a challenge, then rotates it and adds a
 * sphere collider and the Donut behaviour.
 */
using UnityEngine;

public class Donut_Experience : Letter {
    public void Awake () {
        wordId = "donut";
        cha = DataController.instance.GetTextNameCharacter (wordId) [0].ToString().ToUpper ();
        SetWord (WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null){
        GameObject o = GameObject.Instantiate (obj);
        if (PleIQARController.arInChallenge) {
            SetScale (o, 1.3f, 1.3f, 1.3f);
            SetPosition (o, 0f, -1f, 0f);
        }
        SetRotation (o, 0f, 180f, 0f);
        AddSphereCollider (o, 0.8f, 0f, 0.5f, 0f);
        o.AddComponent<Donut>();
        return o;
    }



}
