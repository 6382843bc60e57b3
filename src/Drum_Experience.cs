/*
 * Sets up the drum letter experience, with the word raised half a unit. GetEnvironment places a
 * scaled clone of the given prefab.
 */
using UnityEngine;

public class Drum_Experience : Letter {
	public void Awake () {
		wordId = "drum";
		cha = DataController.instance.GetTextNameCharacter (wordId) [0].ToString ().ToUpper ();
		IncrementYPosition (0.5f);
		SetWord (WORD_FROM.TEXT_CHARACTERS);
	}

	public GameObject GetCharacter (GameObject obj = null)
	{
		// The obj argument is ignored; the drum is always loaded from Resources.
		GameObject o = GameObject.Instantiate (Resources.Load("AssetBundle/Objects/drum") as GameObject);
		SetScale (o, 1.2f, 1.2f, 1.2f);
		SetPosition (o, 0f, 0f, 0f);
		SetRotation (o, 0f, 180f, 0f);
		AddSphereCollider (o, 0.4f, 0f, 0.25f, 0f);
		o.AddComponent<Drum> ();
		return o;
	}

	public GameObject GetEnvironment(GameObject obj = null){
		GameObject o = GameObject.Instantiate (obj) as GameObject;
		SetPosition (o, -0.011f, -0.659f, 0.024f);
		SetScale (o, 0.234f, 0.234f, 0.234f);
		return o;
	}

}
