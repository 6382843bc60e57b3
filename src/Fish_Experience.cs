/*
 * Sets up the "fish" word and builds a container holding one large fish and two smaller copies.
 * The scene sits on a water background that is tied to a named trackable. GetEnvironment places
 * the environment model and trims some of its parts when the app is not in standard AR mode.
 */
using UnityEngine;

public class Fish_Experience : Letter
{

	public void Awake()
	{
		wordId = "fish";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
		IncrementYPosition(0.6f);
	}

	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject group = new GameObject("Container");

		// The collider and the Fish behaviour are added before the copies are made, so Instantiate
		// clones both onto fish1 and fish2 and every fish reacts to clicks on its own.
		GameObject fish = Instantiate(obj);
        SetParent(fish, group, false);
        SetScale(fish, 1.2f, 1.2f, 1.2f);
        SetPosition(fish, 0, 1f, 0);
        SetRotation(fish, 0, 180, 0);
        AddCapsuleCollider(fish, new Vector3(0, 0, 0), 0.3f, 1f, 2);
		fish.AddComponent<Fish>();

		// Ties the water background to the named trackable, passing 0 as the second argument.
		group.AddComponent<WaterBackgroundDisplay>().SetNameTrackable("marker_jcs3_13_fish", 0);

		GameObject fish1 = Instantiate(fish);
        SetParent(fish1, group, false);
        SetScale(fish1, 0.5f, 0.5f, 0.5f);
        SetPosition(fish1, 0.88f, -0.24f, -0.8f);
        SetRotation(fish1, 0, 214, 0);

		GameObject fish2 = Instantiate(fish);
        SetParent(fish2, group, false);
        SetScale(fish2, 0.3f, 0.3f, 0.3f);
        SetPosition(fish2, -0.8f, 0.41f, -0.55f);
        SetRotation(fish2, 0, 101, 0);

        return group;
	}

	public GameObject GetEnvironment(GameObject obj = null)
	{
		GameObject env = Instantiate(obj);
        SetScale(env, 0.798f, 0.798f, 0.798f);
        SetPosition(env, 0, -0.62f, -0.01f);
        SetRotation(env, 0, 180, 0);

		if (!DataController.instance.InStandardARMode())
		{
			// Child 2 of the environment must have at least three children. Unity's Destroy is
			// deferred to the end of the frame, so GetChild(2) still points to the original third
			// child after child 1 is marked for removal.
			GameObject envRef = env.transform.GetChild(2).gameObject;
			Destroy(envRef.transform.GetChild(1).gameObject);
			Destroy(envRef.transform.GetChild(2).gameObject);
		}

		// The environment model has to carry a SoundsHandler that can supply this clip.
		SetAudioEnvironmenByClip(env, env.GetComponent<SoundsHandler>().GetSound("turtle_environment"));
        return env;
	}
}
