/*
 * Runs a bubble-shooting syllable game set up from the inspector's options array: each option
 * gives a picture, its audio, the consonant group it belongs to, and a zero-based level. The base
 * class drives play. These overrides size each level from the options and create one bubble per
 * option of the current level. For each target they mark as right every bubble whose group matches
 * the option at objectIndex.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LIN_VIS_Capture_Final_Syllable_1;
using UnityEngine;

public class Challenge_LIN_VIS_Consonantal_Groups_Find_Fr_Fl : LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1
{
	[System.Serializable]
	public class OptionInfo
	{
		public string audio_id;
		public string sprite_id;

		public string group;
		public int level;
	}

	public OptionInfo[] options;
	OptionInfo[] level_options;
	public float letterOffset = .01f;

	protected override void Start()
	{
		rejectEquals = false;
		challengeSlug = "LIN_VIS_Consonantal_Groups_Find_Fr_Fl";
		instructionName = "LIN_VIS_Consonantal_Groups_Find_Fr_Fl_intro";
		incorrectInstruction = "";
		// A level's bubble count is the number of options tagged with its index; four options at
		// level 0 give levels[0] four bubbles.
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].bubblesCount = options.Count(o => o.level == i);
		}
		base.Start();
	}

	protected override void AddObjects()
	{
		level_options = options.Where(o => o.level == levelIndex).ToArray();
		// Mess reorders the level's options, which sets both the order in which bubbles are
		// created and the order in which targets are asked.
		MathUtils.Mess(level_options);
		foreach (OptionInfo option in level_options)
		{
			AddObject(option.sprite_id, option.audio_id, option.group);
		}
	}

	protected override void AfterIncorrectInstruction()
	{
	}

	protected override void NewGame()
	{
		foreach (ObjectBubble o in addedObjects)
		{
			// Several bubbles can be right at once, because the check compares each bubble's group
			// id with the target's group.
			o.rightAnswer = level_options[objectIndex].group == o.id;
		}
		canvasElements.SetWord(level_options[objectIndex].group.ToUpper());
		canShoot = true;
		canvasElements.syllableTouch.audioSource.clip = soundsVfs.Get<AudioClip>(level_options[objectIndex].group);
		canvasElements.syllableTouch.Show();
		canvasElements.syllableTouch.OnTouch();
	}

	protected override void IntegrityCheck()
	{
		string result = "";
		foreach (OptionInfo item in options)
		{
			if (soundsVfs.Get<AudioClip>(item.audio_id) == null)
			{
				Debug.LogError("<error> - Audio not found: " + item.audio_id);
			}
			result += $"  - version: 0\n    bundle: obj/names/*/{item.audio_id}\n    variant: \n    filter: \n";
			if (Experience.GetExperienceCardSprite(item.sprite_id) == null)
			{
				Debug.LogError("<error> - Sprite not found: " + item.sprite_id);
			}
			// The bundle name drops the last two characters of the sprite id, so an
			// eight-character id gives its first six; an id shorter than two characters makes
			// Substring throw.
			result += $"  - version: 0\n    bundle: obj/cards/{item.sprite_id.Substring(0, item.sprite_id.Length - 2)}\n    variant: \n    filter: \n";
		}
		Debug.Log("ab: \n" + result);
	}

	/// <summary>
	/// Hides the syllable button and plays the level intro, which also becomes the incorrect-answer
	/// instruction. The base class then sets up the level, and bubble rotations are reset after it.
	/// </summary>
	private IEnumerator NewLevelTransition()
	{
		canvasElements.syllableTouch.Hide();

		i_incorrect = i0_level_intro;
		yield return StartCoroutine(PlayInstruction(i0_level_intro));

		base.NewLevel();

		foreach (ObjectBubble o in addedObjects)
		{
			o.transform.rotation = Quaternion.identity;
		}
	}

	protected override void NewLevel()
	{
		objectIndex = 0;

		StartCoroutine(NewLevelTransition());
	}

	protected override void LoadData()
	{
		// Content comes from options, so the base matching data is left empty.
		objectMatchings = new Dictionary<string, string>();
		objectsToUse = new string[0];
	}

	protected ObjectBubble AddObject(string sprite_id, string audio_id, string group)
	{
		ObjectBubble ob = Instantiate(bubblePrefab).GetComponent<ObjectBubble>();
		ob.lookAt = Camera.main.transform;
		// Bubbles face the main camera without spinning; their id is the group, which NewGame
		// compares against.
		ob.rotSpeed = 0;
		var bubbleBody = ob.transform.Find("Sprite");
		bubbleBody.GetComponent<MeshRenderer>().material.mainTexture = Experience.GetExperienceCardSprite(sprite_id).texture;

		ob.id = group;
		ob.ob = bubbleBody.gameObject;
		ob.clip = soundsVfs.Get<AudioClip>(audio_id);

		addedObjects.Add(ob);
		return ob;
	}
}
