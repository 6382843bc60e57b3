/*
 * Click script on the wind container: stops every plant, starts all windmills, then reports WIND
 * for the word.
 */
using UnityEngine;

public class Energy_Sources_Experience_Winds : MonoBehaviour {
	[HideInInspector]
	public Energy_Sources_Experience mainScript;

	private void OnMouseDown()
	{
		if (mainScript != null)
		{
			mainScript.StopAllPlants();
			mainScript.RunAllWinds();
			mainScript.RefreshWord3D(Energy_Sources_Experience.TYPE_ENERGY.WIND);
		}
	}
}
