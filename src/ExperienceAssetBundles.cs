/*
 * An IMGUI panel where a user types an experience name and presses Load. LoadExp destroys the
 * previous model and environment and waits on asyncLoader. It then instantiates the loaded prefab
 * and environment under modelParent and plays the loaded clip.
 */
using System.Collections;
using UnityEngine;

public class ExperienceAssetBundles : MonoBehaviour
{
	string experienceToLoad = "";
	public Transform modelParent;
	GameObject currentModel;
	GameObject currentEnv;

	public AudioSource audioSource;

	public AsyncExperienceLoader asyncLoader;

	IEnumerator LoadExp() 
	{
		audioSource.clip = null;

		// Reset Old Experience
		if (currentModel)
		{
			Destroy(currentModel);
			currentModel = null;
		}
		if (currentEnv)
		{
			Destroy(currentEnv);
			currentEnv = null;
		}

		// Load Bundle
		yield return asyncLoader.BeginLoadExperienceAssets(experienceToLoad);

		if(asyncLoader.Error)
		{
			Debug.LogError("<experience><bundle> - asyncLoader.Error");
			// On error the old objects are already destroyed and the clip stays null, so nothing
			// is shown or played.
			yield break;
		}

		// Now that we have the assets in memory, just Instantiate
		if (asyncLoader.prefab != null)
		{
			currentModel = Instantiate(asyncLoader.prefab, modelParent);
			MathUtils.FixObjectIntoSphere(currentModel, 1f);
		}
		if (asyncLoader.environment != null)
		{
			currentEnv = Instantiate(asyncLoader.environment, modelParent);
		}
		audioSource.clip = asyncLoader.clip;
		audioSource.Play();
	}

	void OnGUI()
	{
		if (asyncLoader != null)
		{
			if (asyncLoader.IsLoading)
			{
				// While a load runs only this label is drawn, so the Load button cannot start a
				// second load.
				GUI.Label(new Rect(10, 40, 200, 100), "Loading...");
			}
			else
			{
				int posY = 10;

				experienceToLoad = GUI.TextField(new Rect(10, posY, 200, 40), experienceToLoad, 25);
				posY += 50;
				if (GUI.Button(new Rect(10, posY, 150, 40), "Load"))
				{
					StartCoroutine(LoadExp());
				}
				posY += 50;
				if (asyncLoader.Error)
				{
					GUI.Label(new Rect(10, posY, 200, 100), "There was an error, sorry");
					posY += 50;
				}
			}
		}
	}
}
