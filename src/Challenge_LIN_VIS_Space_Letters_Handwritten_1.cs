/*
 * Runs a letter-hunt variant of the capture-final-syllable challenge, where bubbles show letter
 * textures and the bubble whose cursive letter matches the current target is the right answer.
 * Start passes each level's word list to MathUtils.Mess before the base setup runs. AddObjects
 * creates one cursive bubble per target letter plus printed upper- and lower-case decoys. NewGame
 * flags the matching bubble and plays the spoken instruction, and NewLevel resets the target index
 * before the base level change runs one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Space_Letters_Handwritten_1 : LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1
{
    /// <summary>
    /// Decoy letters; each is added in both cases with a printed texture and the id wrong, so it
    /// never matches a target.
    /// </summary>
    string[] allLetters = { "x", "y", "z" };
    public float letterOffset = 0.01f;
    OptionInfo[] level_options;

    // Use this for initialization
    protected override void Start () {
        rejectEquals = false;
        challengeSlug = "LIN_VIS_Space_Letters_Handwritten_1";
		instructionName = "LIN_VIS_Space_Letters_Handwritten_1_intro_0";

		incorrectInstruction = "";
		shouldHideTarget = true;

		// Done before base.Start, so the base setup sees the processed lists.
		foreach (var l in levels)
			MathUtils.Mess(l.words);

		base.Start();

		vfs.AddLocation (""); 

    }

    protected override void AddObjects()
    {
        // Targets get cursive bubbles whose id is the letter itself.
        foreach(var l in levels[levelIndex].words)
        {
			AddLetter(l);
        }

        foreach(var l in allLetters)
        {
			AddLetter(l, false);
			AddLetter(l.ToUpper(), false);
		}
    }

    /// <summary>
    /// Arguments are evaluated on the call, so an out-of-range index throws here and is turned into
    /// null; the iterator body runs only when it is later stepped.
    /// </summary>
    protected override IEnumerator PlayIncorrectInstruction()
    {
		try
        {
			return PlayInstruction(levels[levelIndex].words[objectIndex]);
		}
		catch
        {
            return null;
        }
    }

	/// <summary>
	/// Shows the prompt with the letter and its case, then plays the intro, letter-with-case and
	/// closing clips in turn, skipping any that are missing. It ends by loading the letter's
	/// phonetic clip into the touch button and enabling shooting.
	/// </summary>
	IEnumerator PlayInstruction(string letter)
	{
		bool upper = letter.ToUpper() == letter;
		UIViewsController.instance.companionMsg.SetLinesByLeght("Ayúdame a encontrar la letra  " + letter + " " + (upper ? "mayúscula" : "minúscula") + " ligada a tu alrededor");
		UIViewsController.instance.companionMsg.ShowMessage(6);
		AudioClip clip = soundsVfs.Get<AudioClip>("LIN_VIS_Space_Letters_Handwritten_1_intro_0");

		if(clip != null)
		{
			audioSource.clip = clip;
			audioSource.Play();
			yield return new WaitForSeconds(audioSource.clip.length);
		}

		// Clip key joins the letter and its case, e.g. b_lower or B_upper.
		clip = soundsVfs.Get<AudioClip>(letter + "_" + (upper ? "upper":"lower"));
		if(clip != null)
		{
			audioSource.clip = clip;
			audioSource.Play();
			yield return new WaitForSeconds(audioSource.clip.length);
		}

		clip = soundsVfs.Get<AudioClip>("LIN_VIS_Space_Letters_Handwritten_1_intro_1");
		if(clip != null)
		{
			audioSource.clip = clip;
			audioSource.Play();
			yield return new WaitForSeconds(audioSource.clip.length);
		}

		AudioClip phoneme = GetAudioClipAlphabetPhonetic(levels[levelIndex].words[objectIndex]);
		if (phoneme != null)
			canvasElements.syllableTouch.audioSource.clip = phoneme;

		canvasElements.syllableTouch.Show();
		canShoot = true;
	}

    protected override void  NewGame()
    {
        foreach(var o in addedObjects)
        {
            // Only the bubble whose id equals the current target is right.
            o.rightAnswer = levels[levelIndex].words[objectIndex] == o.id;
        }


		canvasElements.SetWord(levels[levelIndex].words[objectIndex]);

		StartCoroutine( PlayInstruction(levels[levelIndex].words[objectIndex]) );

	}

    protected override void IntegrityCheck()
    {

    }

	/// <summary>
	/// Hides the touch button and clears i_incorrect, waits one frame before base.NewLevel, then
	/// resets the rotation of every bubble.
	/// </summary>
	IEnumerator NewLevelTransition()
	{
		canvasElements.syllableTouch.Hide();
		i_incorrect = null;
		yield return null;
		base.NewLevel();

		foreach (var o in addedObjects)
			o.transform.rotation = Quaternion.identity;

	}
	protected override void NewLevel()
	{
		objectIndex = 0;
		StartCoroutine(NewLevelTransition());
	}

	protected override void LoadData()
    {
        // Empty matching data: this challenge builds its objects from letters in AddObjects.
        objectMatchings = new Dictionary<string, string>();
		objectsToUse = new string[] {};
    }

	protected LIN_VIS_Capture_Final_Syllable_1.ObjectBubble AddLetter(string letter, bool cursive = true)
	{
		// A letter counts as upper case when upper-casing leaves it unchanged.
		bool upper = letter.ToUpper() == letter;
		LIN_VIS_Capture_Final_Syllable_1.ObjectBubble bubble = Instantiate(bubblePrefab).GetComponent<LIN_VIS_Capture_Final_Syllable_1.ObjectBubble>();
		bubble.lookAt = Camera.main.transform;
		bubble.rotSpeed = 0f;
		// Cursive targets use the child Sprite and printed decoys use Sprite2; only the chosen
		// child is activated and textured.
		Transform sprite = bubble.transform.Find(cursive ? "Sprite" : "Sprite2");
		sprite.gameObject.SetActive(true);
		string texturePath;
		if (cursive)
			texturePath = upper ? "AssetBundle/Letters/CursiveCX/Uppercase/activity_trace_letter_cursive_fill_uppercase_" + letter : "AssetBundle/Letters/CursiveCX/Lowercase/activity_trace_letter_cursive_fill_lowercase_" + letter;
		else
			texturePath = upper ? "AssetBundle/Letters/Normal/Uppercase/" + letter : "AssetBundle/Letters/Normal/Lowercase/" + letter;
		sprite.GetComponent<MeshRenderer>().material.mainTexture = vfs.Get<Texture>(texturePath, true);
		bubble.id = cursive ? letter : "wrong";
		bubble.ob = sprite.gameObject;
		// Phonetic clip key: x or X uses x, and any other letter gets a random suffix _1 or _2
		// because the int Random.Range excludes 3, so b becomes b_1 or b_2.
		bubble.clip = GetAudioClipAlphabetPhonetic(letter.ToLower() == "x" ? "x" : letter + "_" + Random.Range(1, 3));
		addedObjects.Add(bubble);
		return bubble;
	}
}
