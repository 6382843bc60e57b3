/*
 * Sets up the dragon letter experience, with the word raised half a unit. GetCharacter clones,
 * shrinks and rotates the dragon prefab and adds a sphere collider and the Dragon behaviour.
 * GetEnvironment clones the environment prefab and sets its ambient audio from a clip named on
 * that prefab's own SoundsHandler.
 */
using UnityEngine;

public class Dragon_Experience : Letter {
    // Use this for initialization
    public void Awake () {
		wordId = "dragon";
		cha = DataController.instance.GetTextNameCharacter (wordId) [0].ToString ().ToUpper ();
		IncrementYPosition (0.5f);
		SetWord (WORD_FROM.TEXT_CHARACTERS);
	}

    public GameObject GetCharacter(GameObject obj = null){
        GameObject o = GameObject.Instantiate (obj);
		SetScale (o, 0.7f, 0.7f, 0.7f);
		SetPosition (o, 0f, -0.076f, 0f);
        SetRotation (o, 0f, 180f, 0f);
        AddSphereCollider (o, 0.5f, 0f, 0.5f, 0f);
        o.AddComponent<Dragon>();
        return o;
    }

    public GameObject GetEnvironment(GameObject obj = null){
        GameObject o = GameObject.Instantiate (obj);
        SetScale (o, 0.39f, 0.39f, 0.39f);
        SetPosition (o, 0f, -0.89f, 0.13f);
        SetRotation (o, 0f, 180f, 0f);
        SetAudioEnvironmenByClip (o, o.GetComponent<SoundsHandler> ().GetSound ("nnandu_environment"));
        return o;
    }
   

}
