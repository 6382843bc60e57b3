/*
 * Holds the clay model's build steps as groups of objects. HideAll turns every group off, and
 * Show(step) turns on groups 0 to step cumulatively, treating a negative step as 0.
 */
using UnityEngine;

public class ClayExperienceSteps:MonoBehaviour{
	[System.Serializable]
	public class ClayGroup{
		public GameObject[] group;
		public ClayGroup(GameObject[] o)
		{
			group = o;
		}
	} 
	public ClayGroup[] steps;

	public void HideAll()
	{
		foreach (var each in steps) 
		{
			foreach (var g in each.group) 
			{
				g.SetActive (false);
			}
		}
	}

	public void Show(int step)
	{
		if (step < 0)
			step = 0;
		
		if (step> steps.Length)
		{
			step = steps.Length - 1;
		}
		for (int z = 0; z < steps.Length; z++) {
			foreach (var g in steps[z].group)
			{
				g.SetActive (true);
			}
			
			if (step == z)
				break;
		}
	}
}
