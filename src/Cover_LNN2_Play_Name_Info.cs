/*
 * Plays a planet's name on the first click and its info on the second; after that every click
 * plays the name, since onlyOneInfo never resets. Without an info clip, each click plays the name.
 */
using UnityEngine;

public class Cover_LNN2_Play_Name_Info : MonoBehaviour
{

	public AudioSource audioSource;
	public AudioClip namePlanet;
	public AudioClip infoPlanet;

	private bool playedName;
	private bool onlyOneInfo;

	private void OnMouseDown()
	{

		if (infoPlanet != null)
		{
			if (!playedName)
			{
				audioSource.clip = namePlanet;
				playedName = true;
			}
			else if (!onlyOneInfo)
			{
				audioSource.clip = infoPlanet;
				onlyOneInfo = true;
				playedName = false;
			}
			else
			{
				audioSource.clip = namePlanet;
				playedName = false;
			}
		}
		else
		{
			audioSource.clip = namePlanet;
		}

		audioSource.Play();
	}

}
