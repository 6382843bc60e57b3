/*
 * Sets up the elephant letter experience. GetCharacter clones the prefab at four times scale,
 * turns it around, and adds a small offset sphere collider and the Elephant behaviour.
 * GetEnvironment clones and places the environment, with ambient audio from the clip named
 * elephant_environment on its own SoundsHandler.
 */
using UnityEngine;

public class Elephant_Experience : Letter {
    public void Awake () {
        wordId = "elephant";
        cha = DataController.instance.GetTextNameCharacter (wordId) [0].ToString ().ToUpper ();
        SetWord (WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null){
        GameObject o = GameObject.Instantiate (obj);
        SetScale (o, 4f, 4f, 4f);
        SetPosition (o, 0f, 0f, 0f);
        SetRotation (o, 0f, 180f, 0f);


        AddSphereCollider (o, 0.13f, 0f, 0.1f, 0.05f);
        o.AddComponent<Elephant>();
        return o;
    }

    public GameObject GetEnvironment(GameObject obj = null){
        GameObject o = GameObject.Instantiate (obj);
        SetScale (o, 1.32f, 1.32f, 1.32f);
        SetPosition (o, -0.03f, 0f, 0.07f);
        SetRotation (o, 0f, 180f, 0f);
        SetAudioEnvironmenByClip(o, o.GetComponent<SoundsHandler>().GetSound("elephant_environment"));
        return o;
    }

}
