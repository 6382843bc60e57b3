using System.Collections.Generic;
using UnityEngine;

public class SightWordSoundController : MonoBehaviour
{
	/// <summary>
	/// Clips are assigned in the Inspector. This class only holds them.
	/// </summary>
	public List<AudioClip> audioClipList;
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
