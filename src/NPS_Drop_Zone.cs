using UnityEngine;

/// <summary>
/// Holds no logic of its own; Start and Update are empty.
/// </summary>
public class NPS_Drop_Zone : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
