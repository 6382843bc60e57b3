/*
 * Shows a loading indicator on a tracked object, downloads an experience's assets through an
 * AsyncExperienceLoader, then picks an experience component by its slug and hands its character,
 * environment and 3D text to a WelveLorGeneration. GetCharacter creates the loader prefab and sets
 * vlh. PrepareExperience stores the options and starts the download. RunDownload then either
 * reports an error through vlh or hides the loader and calls SetExperience. TouchLoaderError
 * retries the same download after a one-second pause. PrepareOther and SetOther are a second path
 * with no download: they instantiate Resources prefabs for a few fixed slugs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VisualLoaderExperience : Letter
{
	/// <summary>
	/// Key that SetExperience and SetOther compare against string literals; it is also the first
	/// name passed to BeginLoadExperienceAssets. An unmatched value loads assets but builds
	/// nothing, apart from the Calbenix pet fallback.
	/// </summary>
	private string slug;
	/// <summary>
	/// Second name passed to BeginLoadExperienceAssets next to slug. Only PrepareExperience sets
	/// it; PrepareOther leaves whatever value it already had.
	/// </summary>
	private string slugEnv;
	/// <summary>
	/// Host object for this experience. The AsyncExperienceLoader and the experience components are
	/// added to it, and it is passed to AddText3D as the object the text is attached to.
	/// </summary>
	private GameObject obj;
	/// <summary>
	/// Receives every character, environment and text this class builds. Its asynExpLoader field is
	/// the shared handle through which RunDownload and SetExperience reach the loaded prefab,
	/// environment and error flag.
	/// </summary>
	private WelveLorGeneration gen;
	/// <summary>
	/// Copied from TryDownload's argument so that the RunDownload coroutine, which takes no
	/// parameters, can decide whether to pause before loading.
	/// </summary>
	private bool wait;
	/// <summary>
	/// Holds PrepareExperience's firstLetter argument. It is forwarded to every AddText3D call in
	/// SetExperience.
	/// </summary>
	private bool fl;
	/// <summary>
	/// Optional letter-type data from PrepareExperience. SetGeneralExpMode falls back to it when no
	/// itl is given, and a few branches pass it to AddText3D directly.
	/// </summary>
	public InfoTypeLetters infoTypeLetters;
	/// <summary>
	/// Holds PrepareExperience's onlySound argument, forwarded to AddText3D.
	/// </summary>
	private bool os;
	/// <summary>
	/// Holds PrepareExperience's withCube argument. Many branches forward it, but others pass a
	/// literal true or false in its place, so it does not reach every experience.
	/// </summary>
	private bool wc;
	/// <summary>
	/// Forwarded unchanged to BeginLoadExperienceAssets. No method in this class assigns it, so its
	/// contents must be set on the component before the download starts.
	/// </summary>
	public string[] dependencies;
	/// <summary>
	/// Holds PrepareExperience's addWord argument. Only the frog and non-challenge sheep branches
	/// read it, as the last AddText3D argument.
	/// </summary>
	private bool aw;
	/// <summary>
	/// Set to true by CreateBlackboard and never reset here.
	/// </summary>
	[HideInInspector]
	public bool isBlackboard;
	[HideInInspector]
	public LIN_VIS_Blackboard_Sound_1 blackboard;
	[HideInInspector]
	public bool isExpKite;
	[HideInInspector]
	public LIN_VIS_Medial_Consonant_Exp_1 expKite;
	[HideInInspector]
	public VisualLoaderHandler vlh;
	/// <summary>
	/// Argument passed to number.GetBoxes in the "number" branch.
	/// </summary>
	internal int number_n;
	/// <summary>
	/// Used only by the "number" slug, which reads it directly instead of adding a component. It
	/// must be assigned before SetExperience reaches that branch.
	/// </summary>
	internal Number number;
	/// <summary>
	/// Entry point for bundle experiences. It stores every option in fields because SetExperience
	/// runs later from a coroutine, then starts the download right away. obj and gen must already
	/// be valid, because TryDownload dereferences both.
	/// </summary>
	public void PrepareExperience(string slug, string slugEnv, GameObject obj, WelveLorGeneration gen, bool firstLetter = true, bool onlySound = false, bool withCube = true, InfoTypeLetters itl = null, bool addWord = true)
	{
		this.slug = slug;
		this.slugEnv = slugEnv;
		this.obj = obj;
		this.gen = gen;
		fl = firstLetter;
		os = onlySound;
		wc = withCube;
		aw = addWord;
		infoTypeLetters = itl;

		// The first attempt passes no argument, so wait is false and RunDownload loads without a
		// pause.
		TryDownload ();
	}

	/// <summary>
	/// Starts one download attempt. The wait flag is true only on retries from TouchLoaderError.
	/// </summary>
	void TryDownload(bool wait = false)
	{
		Debug.Log ("<loader><ar> - TryDownload()");
		this.wait = wait;
		// Flags the generation that this content comes from a downloaded bundle, before any asset
		// is requested.
		gen.fromBundleExp = true;

		// An AsyncExperienceLoader already on obj is reused rather than added again. A retry
		// therefore keeps a single loader component and sends the shared gen.asynExpLoader
		// reference to it.
		AsyncExperienceLoader asyncExpLoader = obj.GetComponent <AsyncExperienceLoader>();
		if (asyncExpLoader == null)
		{
			gen.asynExpLoader = obj.AddComponent<AsyncExperienceLoader>();
		}
		else
		{
			gen.asynExpLoader = asyncExpLoader;
		}

		// The coroutine runs on this component, so Unity stops it if this component's GameObject
		// is destroyed or deactivated before loading finishes.
		StartCoroutine(RunDownload());
	}

	/// <summary>
	/// Coroutine that waits for the bundle load and then chooses between the error path and
	/// building the experience.
	/// </summary>
	IEnumerator RunDownload()
	{
		Debug.Log ("<loader><ar> - RunDownload()");
		if (this.wait)
		{
			// Retry path only: a one-second pause before asking the loader again.
			yield return new WaitForSeconds((float)1.0);
		}

		// Suspends this coroutine until the loader's own load routine finishes. The Error, prefab
		// and environment fields are read only after this point.
		yield return gen.asynExpLoader.BeginLoadExperienceAssets(slug, slugEnv, dependencies);

		// On failure the loader switches to its error state and SetExperience is never called. The
		// only retry in this class is TouchLoaderError.
		if (gen.asynExpLoader.Error)
		{
			vlh.SetError ();
			Debug.Log ("<loader><ar> - Error");
			// The no-internet prompt appears only when the quick connectivity check also fails.
			// Errors while online just show the error state.
			if (!WelveLorInfo.CheckInternetFast())
			{
				UIViewsController.instance.PlayNeedInternet();
			}
			yield break;
		}

		// The loader indicator is hidden before any intro plays or the experience is built.
		vlh.SetHide (true);
		// If obj carries an ExperienceTV, its intro coroutine runs to completion before the scene
		// is built. Without one, SetExperience follows immediately.
		if (this.obj.GetComponent<ExperienceTV>() != null)
		{
			yield return StartCoroutine(this.obj.GetComponent<ExperienceTV>().PlayIntro());
		}
		SetExperience();
	}

	/// <summary>
	/// Shared path for most SetExperience branches: 3D text first, then the character, then the
	/// environment. The text comes from exp.cha and exp.sub, and the AddText3D call always ends
	/// with the fixed pair false, true.
	/// </summary>
	public void SetGeneralExpMode (GameObject objCha, GameObject objEnv, string cha, string sub, bool wc, bool fl, bool os, Letter exp, InfoTypeLetters itl = null) {
		// An explicit itl wins; otherwise the instance's infoTypeLetters is used. If both are
		// null, AddText3D receives null.
		if(itl == null && infoTypeLetters != null){
			itl = infoTypeLetters;
		}
		gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp, itl, false, true);
		// Callers pass null for objects their experience does not have, such as the environment
		// for moon, whale or planet, or the character for cloud. The matching add is skipped in
		// that case.
		if(objCha != null){
			gen.AddCharacterExp(objCha, wc);
		}
		if(objEnv != null){
			gen.AddEnvironment(objEnv, wc);
		}
	}

	/// <summary>
	/// Builds the experience named by slug once its assets are loaded. Each branch adds the
	/// matching experience component to obj and registers its parts with gen. The branches follow a
	/// few patterns: SetGeneralExpMode with character and environment; character only with true;
	/// AddText3D, character and environment with literal arguments; or an environment from
	/// GetEnvironment() with no argument, which does not use the downloaded environment. The first
	/// matching literal wins.
	/// </summary>
	public void SetExperience()
	{
		Debug.LogWarning("<loader><ar><experience> - SetExperience() ]" + this.slug + "[");

		// Assets produced by the download. Each experience's GetCharacter or GetEnvironment
		// receives them and returns the object that is handed to gen.
		GameObject referenced = gen.asynExpLoader.prefab;
		GameObject envReferenced = gen.asynExpLoader.environment;

		// Local alias of slug used in every comparison below. The comparisons are exact and
		// case-sensitive.
		string c = slug;

		// Character-only pattern: no text and no environment, and the character is added with true
		// instead of the stored wc.
		if (c == "fsc_vocalized_reading")
		{
			FSC_Vocalized_Reading_Experience exp = obj.AddComponent<FSC_Vocalized_Reading_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "apple")
		{
			Apple_Experience exp = obj.AddComponent<Apple_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "bat")
		{
			Bat_Experience exp = obj.AddComponent<Bat_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "rain")
		{
			Rain_Experience exp = obj.AddComponent<Rain_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "umbrella")
		{
			Umbrella_Experience exp = obj.AddComponent<Umbrella_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "igloo")
		{
			Igloo_Experience exp = obj.AddComponent<Igloo_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "eating_cal20")
		{
			Eating_CAL20_Experience exp = obj.AddComponent<Eating_CAL20_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "pronouns_cal20")
		{
			Pronouns_CAL20_Experience exp = obj.AddComponent<Pronouns_CAL20_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "dragon")
		{
			Dragon_Experience exp = obj.AddComponent<Dragon_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "frog")
		{
			Frog_Experience exp = obj.AddComponent<Frog_Experience>();
			// Same three parts as the general pattern, but the text ends with false and aw, so
			// addWord is honoured here, and both objects are added with a literal true.
			gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp, null, false, aw);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "rosario_vera_scene_1")
		{
			Rosario_Vera_Scene_1_Experience exp = obj.AddComponent<Rosario_Vera_Scene_1_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "rosario_vera")
		{
			Rosario_Experience_Hub exp = obj.AddComponent<Rosario_Experience_Hub>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "rosario_vera_dino_velociraptor")
		{
			Rosario_Vera_Dino_Velociraptor_Experience exp = obj.AddComponent<Rosario_Vera_Dino_Velociraptor_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "rosario_vera_dino_diplodocus")
		{
			Rosario_Vera_Dino_Diplodocus_Experience exp = obj.AddComponent<Rosario_Vera_Dino_Diplodocus_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "cx_cal11_max")
		{
			Max_Experience exp = obj.AddComponent<Max_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "cx_cal12_abril")
		{
			Abril_Experience exp = obj.AddComponent<Abril_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "cx_cal20_rex")
		{
			Rex_Experience exp = obj.AddComponent<Rex_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "cx_cal30_sytaro")
		{
			Sytaro_Experience exp = obj.AddComponent<Sytaro_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "cx_cal40_beto")
		{
			Beto_Experience exp = obj.AddComponent<Beto_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "sunflower")
		{
			Sunflower_Experience exp = obj.AddComponent<Sunflower_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "wombat")
		{
			Wombat_Experience exp = obj.AddComponent<Wombat_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "athlete")
		{
			Athlete_Experience exp = obj.AddComponent<Athlete_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "racquet")
		{
			Racquet_Experience exp = obj.AddComponent<Racquet_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "nail_clavo")
		{
			// Passing infoTypeLetters explicitly gives the same result as the fallback inside
			// SetGeneralExpMode, since itl would otherwise be null.
			Nail_Clavo_Experience exp = obj.AddComponent<Nail_Clavo_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp, infoTypeLetters);
		}
		else if (c == "skull")
		{
			Skull_Experience exp = obj.AddComponent<Skull_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "mouse")
		{
			Mouse_Experience exp = obj.AddComponent<Mouse_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "flute")
		{
			Flute_Experience exp = obj.AddComponent<Flute_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "tiger")
		{
			Tiger_Experience exp = obj.AddComponent<Tiger_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "fruit_s")
		{
			Fruits_Experience exp = obj.AddComponent<Fruits_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp, infoTypeLetters);
		}
		else if (c == "balloon")
		{
			Balloon_Experience exp = obj.AddComponent<Balloon_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "blouse")
		{
			Blouse_Experience exp = obj.AddComponent<Blouse_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp, infoTypeLetters);
		}
		else if (c == "banana")
		{
			Banana_Experience exp = obj.AddComponent<Banana_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "witch")
		{
			Witch_Experience exp = obj.AddComponent<Witch_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp, infoTypeLetters);
		}
		else if (c == "gramophone")
		{
			Gramophone_Experience exp = obj.AddComponent<Gramophone_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "primate")
		{
			Primate_Experience exp = obj.AddComponent<Primate_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "trumpet")
		{
			Trumpet_Experience exp = obj.AddComponent<Trumpet_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "drum")
		{
			Drum_Experience exp = obj.AddComponent<Drum_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "penguin")
		{
			Penguin_Experience exp = obj.AddComponent<Penguin_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "koala")
		{
			Koala_Experience exp = obj.AddComponent<Koala_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "pig")
		{
			Pig_Experience exp = obj.AddComponent<Pig_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "pig_cl")
		{
			Pig_Experience exp = obj.AddComponent<Pig_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "flame")
		{
			Flame_Experience exp = obj.AddComponent<Flame_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "fox")
		{
			Fox_Experience exp = obj.AddComponent<Fox_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "zebra")
		{
			Zebra_Experience exp = obj.AddComponent<Zebra_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "bear")
		{
			Bear_Experience exp = obj.AddComponent<Bear_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "otter")
		{
			Otter_Experience exp = obj.AddComponent<Otter_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "snake")
		{
			Snake_Experience exp = obj.AddComponent<Snake_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "moon")
		{
			Moon_Experience exp = obj.AddComponent<Moon_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "whale")
		{
			Whale_Experience exp = obj.AddComponent<Whale_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "heart")
		{
			Heart_Experience exp = obj.AddComponent<Heart_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "mammoth")
		{
			Mammoth_Experience exp = obj.AddComponent<Mammoth_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "bull")
		{
			Bull_Experience exp = obj.AddComponent<Bull_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "iguana")
		{
			Iguana_Experience exp = obj.AddComponent<Iguana_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "ant")
		{
			Ant_Experience exp = obj.AddComponent<Ant_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "octopus")
		{
			Octopus_Experience exp = obj.AddComponent<Octopus_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "giraffe")
		{
			Giraffe_Experience exp = obj.AddComponent<Giraffe_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "giraffe_tall")
		{
			// No character is added. The environment comes from the component's parameterless
			// GetEnvironment, so the downloaded prefab and environment are not used.
			Giraffe_Tall_Experience exp = obj.AddComponent<Giraffe_Tall_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "donut")
		{
			if (PleIQARController.arInChallenge)
			{
				Donut_Experience exp = obj.AddComponent<Donut_Experience>();
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
		}
		else if (c == "sheep")
		{
			Sheep_Experience exp = obj.AddComponent<Sheep_Experience>();
			if (PleIQARController.arInChallenge)
			{
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
			else
			{
				gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp, null, false, aw);
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
				gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
			}
		}
		else if (c == "sheep_noun")
		{
			Sheep_Noun_Experience exp = obj.AddComponent<Sheep_Noun_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "tree")
		{
			Tree_Experience exp = obj.AddComponent<Tree_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "rabbit")
		{
			Rabbit_Experience exp = obj.AddComponent<Rabbit_Experience>();
			if (PleIQARController.arInChallenge)
			{
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
			else
			{
				SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
			}
		}
		else if (c == "ice_cream")
		{
			if (PleIQARController.arInChallenge)
			{
				Ice_Cream_Experience exp = obj.AddComponent<Ice_Cream_Experience>();
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
		}
		else if (c == "alien")
		{
			if (PleIQARController.arInChallenge)
			{
				Alien_Experience exp = obj.AddComponent<Alien_Experience>();
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
		}
		else if (c == "spaceship")
		{
			if (PleIQARController.arInChallenge)
			{
				Spaceship_Experience exp = obj.AddComponent<Spaceship_Experience>();
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
		}
		else if (c == "submarine")
		{
			if (PleIQARController.arInChallenge)
			{
				Submarine_Experience exp = obj.AddComponent<Submarine_Experience>();
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
		}
		else if (c == "cupcake")
		{
			if (PleIQARController.arInChallenge)
			{
				Cupcake_Experience exp = obj.AddComponent<Cupcake_Experience>();
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
		}
		else if (c == "ladybug")
		{
			Ladybug_Experience exp = obj.AddComponent<Ladybug_Experience>();
			if (PleIQARController.arInChallenge)
			{
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
			else
			{
				SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
			}
		}
		else if (c == "bee")
		{
			if (PleIQARController.arInChallenge)
			{
				Bee_Experience exp = obj.AddComponent<Bee_Experience>();
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
		}
		else if (c == "bee_flower_honey_val1")
		{
			Bee_Flower_Honey_VAL1_Experience exp = obj.AddComponent<Bee_Flower_Honey_VAL1_Experience>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "spider")
		{
			Spider_Experience exp = obj.AddComponent<Spider_Experience>();
			if (PleIQARController.arInChallenge)
			{
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
			else
			{
				SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
			}
		}
		else if (c == "caterpillar")
		{
			if (PleIQARController.arInChallenge)
			{
				Caterpillar_Experience exp = obj.AddComponent<Caterpillar_Experience>();
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
		}
		else if (c == "energy_sources")
		{
			Energy_Sources_Experience exp = obj.AddComponent<Energy_Sources_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp, null, true, true);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "number")
		{
			number._ready = true;
			gen.AddText3D(obj, number.cha, number.sub, false, fl, os, number, null, false, true);
			gen.AddCharacterExp(number.GetBoxes(number_n), false);
		}
		else if (c == "airplane")
		{
			Airplane_Experience exp = obj.AddComponent<Airplane_Experience>();
			if (PleIQARController.arInChallenge)
			{
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
			else
			{
				SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
			}
		}
		else if (c == "ball")
		{
			Ball_Experience exp = obj.AddComponent<Ball_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "colour")
		{
			Colour_Experience exp = obj.AddComponent<Colour_Experience>();
			SetGeneralExpMode(exp.GetEnvironment(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "crayon_s")
		{
			Crayons_Experience exp = obj.AddComponent<Crayons_Experience>();
			SetGeneralExpMode(exp.GetEnvironment(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "camel")
		{
			Camel_Experience exp = obj.AddComponent<Camel_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "crocodile")
		{
			Crocodile_Experience exp = obj.AddComponent<Crocodile_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "dolphin")
		{
			Dolphin_Experience exp = obj.AddComponent<Dolphin_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "elephant")
		{
			Elephant_Experience exp = obj.AddComponent<Elephant_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "flower")
		{
			Flower_Experience exp = obj.AddComponent<Flower_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "guitar_ar")
		{
			Guitar_Experience exp = obj.AddComponent<Guitar_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "house")
		{
			Home_Experience.isHouse = true;
			Home_Experience exp = obj.AddComponent<Home_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "home")
		{
			Home_Experience.isHouse = false;
			Home_Experience exp = obj.AddComponent<Home_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "hippopotamus")
		{
			Hippopotamus_Experience exp = obj.AddComponent<Hippopotamus_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "island")
		{
			Island_Experience exp = obj.AddComponent<Island_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "jaguar")
		{
			Jaguar_Experience exp = obj.AddComponent<Jaguar_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "lion")
		{
			Lion_Experience exp = obj.AddComponent<Lion_Experience>();
			// Logs the stored withCube flag for this experience only.
			Debug.Log("<env> " + wc.ToString());
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "lizard_ar")
		{
			Lizard_Experience exp = obj.AddComponent<Lizard_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "nnandu")
		{
			NNandu_Experience exp = obj.AddComponent<NNandu_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "planet")
		{
			Planet_Experience exp = obj.AddComponent<Planet_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "volcano")
		{
			Volcano_Experience exp = obj.AddComponent<Volcano_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "sun")
		{
			Sun_Experience exp = obj.AddComponent<Sun_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "turtle_ar")
		{
			Turtle_Experience exp = obj.AddComponent<Turtle_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "unicorn")
		{
			Unicorn_Experience exp = obj.AddComponent<Unicorn_Experience>();
			if (PleIQARController.arInChallenge)
			{
				// Unlike the other challenge branches, the character is added with the stored wc
				// instead of a literal.
				gen.AddCharacterExp(exp.GetCharacter(referenced), wc);
			}
			else
			{
				SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
			}
		}
		else if (c == "xylophone_ar")
		{
			Xylophone_Experience exp = obj.AddComponent<Xylophone_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "yeti")
		{
			Yeti_Experience exp = obj.AddComponent<Yeti_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "zeppelin")
		{
			Zeppelin_Experience exp = obj.AddComponent<Zeppelin_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "organ")
		{
			Organ_Experience exp = obj.AddComponent<Organ_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "robot")
		{
			Robot_Experience exp = obj.AddComponent<Robot_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "ludo")
		{
			Ludo_Experience exp = obj.AddComponent<Ludo_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "saturn")
		{
			// Text and character only; the text uses a literal false for wc.
			Saturn_Experience exp = obj.AddComponent<Saturn_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, false, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "piano")
		{
			Piano_Experience exp = obj.AddComponent<Piano_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "bamboo")
		{
			Bamboo_Experience exp = obj.AddComponent<Bamboo_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "dinosaur")
		{
			Dinosaur_Experience exp = obj.AddComponent<Dinosaur_Experience>();
			if (PleIQARController.arInChallenge)
			{
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
			else
			{
				gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
				gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
			}
		}
		else if (c == "cow")
		{
			Cow_Experience exp = obj.AddComponent<Cow_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "monkey")
		{
			Monkey_Experience exp = obj.AddComponent<Monkey_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "ghost")
		{
			Ghost_Experience exp = obj.AddComponent<Ghost_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			// The character is added with false while the environment uses true.
			gen.AddCharacterExp(exp.GetCharacter(referenced), false);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "rocket")
		{
			Rocket_Experience exp = obj.AddComponent<Rocket_Experience>();
			// Both modes add the character with false. Only the non-challenge mode adds the text,
			// which also receives infoTypeLetters, and the environment.
			if (PleIQARController.arInChallenge)
			{
				gen.AddCharacterExp(exp.GetCharacter(referenced), false);
			}
			else
			{
				gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp, infoTypeLetters);
				gen.AddCharacterExp(exp.GetCharacter(referenced), false);
				gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
			}
		}
		else if (c == "rhino")
		{
			Rhino_Experience exp = obj.AddComponent<Rhino_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp, infoTypeLetters);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "shark")
		{
			Shark_Experience exp = obj.AddComponent<Shark_Experience>();
			if (PleIQARController.arInChallenge)
			{
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
			else
			{
				gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
				gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
			}
		}
		else if (c == "star")
		{
			Star_Experience exp = obj.AddComponent<Star_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "uranus")
		{
			Uranus_Experience exp = obj.AddComponent<Uranus_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, false, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), false);
		}
		else if (c == "dog")
		{
			Dog_Experience exp = obj.AddComponent<Dog_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), false);
		}
		else if (c == "butterfly")
		{
			Butterfly_Experience exp = obj.AddComponent<Butterfly_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp, infoTypeLetters);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "gorilla")
		{
			Gorilla_Experience exp = obj.AddComponent<Gorilla_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "cat")
		{
			Cat_Experience exp = obj.AddComponent<Cat_Experience>();
			// The text is skipped in a challenge. The character is added in both modes, always
			// with false.
			if (!PleIQARController.arInChallenge)
			{
				gen.AddText3D(obj, exp.cha, exp.sub, wc, fl, os, exp);
			}
			gen.AddCharacterExp(exp.GetCharacter(referenced), false);
		}
		else if (c == "fish")
		{
			Fish_Experience exp = obj.AddComponent<Fish_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "windsurf")
		{
			Windsurf_Experience exp = obj.AddComponent<Windsurf_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);

			// After the general setup, when the FSC56 check and the main AR scene check both pass,
			// a joystick canvas is loaded from Resources. The instance is stored on
			// PleIQARController.instance.objectCreated, replacing any earlier reference there.
			if (DataController.instance.IsFSC56() && DataController.instance.InMainARScene())
			{
				GameObject _objVisualLoaderExp = Resources.Load<GameObject>("Prefabs/UI/CanvasJoystick");
				PleIQARController.instance.objectCreated = Instantiate(_objVisualLoaderExp);
			}
		}
		else if (c == "karate")
		{
			Karate_Experience exp = obj.AddComponent<Karate_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "quixote")
		{
			Quixote_Experience exp = obj.AddComponent<Quixote_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "magic")
		{
			Magic_Experience exp = obj.AddComponent<Magic_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "nest")
		{
			Nest_Experience exp = obj.AddComponent<Nest_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(envReferenced), true);
		}
		else if (c == "cloud")
		{
			Cloud_Experience exp = obj.AddComponent<Cloud_Experience>();
			// No character: the downloaded prefab becomes the environment through GetEnvironment.
			SetGeneralExpMode(null, exp.GetEnvironment(referenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "wildebeest")
		{
			Wildebeest_Experience exp = obj.AddComponent<Wildebeest_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), exp.GetEnvironment(envReferenced), exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "chimney")
		{
			Chimney_Experience exp = obj.AddComponent<Chimney_Experience>();
			SetGeneralExpMode(exp.GetCharacter(referenced), null, exp.cha, exp.sub, wc, fl, os, exp);
		}
		else if (c == "cover_val")
		{
			Cover_VAL exp = obj.AddComponent<Cover_VAL>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "symbol_plus")
		{
			Symbol_Plus exp = obj.AddComponent<Symbol_Plus>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "symbol_minus")
		{
			Symbol_Minus exp = obj.AddComponent<Symbol_Minus>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "symbol_multiply")
		{
			Symbol_Multiply exp = obj.AddComponent<Symbol_Multiply>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "symbol_divide")
		{
			Symbol_Divide exp = obj.AddComponent<Symbol_Divide>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "symbol_equal")
		{
			Symbol_Equal exp = obj.AddComponent<Symbol_Equal>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "cover_quadavik")
		{
			Cover_QUADAVIK_2024 exp = obj.AddComponent<Cover_QUADAVIK_2024>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "sports_cover_cal20")
		{
			Cover_CAL20 exp = obj.AddComponent<Cover_CAL20>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "forest_cover_cal12")
		{
			Cover_CAL12 exp = obj.AddComponent<Cover_CAL12>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "cover_fsc45_t1")
		{
			Cover_FSC45_T1 exp = obj.AddComponent<Cover_FSC45_T1>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "cover_fsc56_t1")
		{
			Cover_FSC56_T1 exp = obj.AddComponent<Cover_FSC56_T1>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "rainbow_cover_cal")
		{
			Cover_CAL11 exp = obj.AddComponent<Cover_CAL11>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "cover_bn3_ar")
		{
			Cover_BN3 exp = obj.AddComponent<Cover_BN3>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "cover_adiv1_ar")
		{
			Cover_ADIV1 exp = obj.AddComponent<Cover_ADIV1>();
			gen.AddCharacterExp(exp.GetCharacter(referenced), true);
		}
		else if (c == "cover_jcs1_ar")
		{
			Cover_JCS1 exp = obj.AddComponent<Cover_JCS1>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "cover_jcs2_ar")
		{
			Cover_JCS2 exp = obj.AddComponent<Cover_JCS2>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "cover_jcs3_ar")
		{
			Cover_JCS3 exp = obj.AddComponent<Cover_JCS3>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "cover_lnn1_ar")
		{
			// The environment is added before the character, and this GetCharacter takes no
			// argument, so the downloaded prefab is not passed in.
			Cover_LNN1 exp = obj.AddComponent<Cover_LNN1>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
			gen.AddCharacterExp(exp.GetCharacter(), true);
		}
		else if (c == "cover_lnn2_ar")
		{
			Cover_LNN2 exp = obj.AddComponent<Cover_LNN2>();
			gen.AddCharacterExp(exp.GetCharacter(), true);
		}
		else if (c == "cover_tln1_ar")
		{
			Cover_TLN1 exp = obj.AddComponent<Cover_TLN1>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
			gen.AddCharacterExp(exp.GetCharacter(), true);
			// Called after both objects have been handed to gen.
			exp.PutCanvas();
		}
		else if (c == "cover_tln2_ar")
		{
			Cover_TLN2 exp = obj.AddComponent<Cover_TLN2>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
			gen.AddEnvironment(exp.GetCharacter(), true);
		}
		else if (c == "final_page_jcs1_ar" || c == "final_page_jcs2_ar" || c == "final_page_jcs3_ar")
		{
			Cover_Final_Page exp = obj.AddComponent<Cover_Final_Page>();
			int env = 0;

			if(PleIQDataTrackable.IsJCS1())
			{
				env = 1;
			}
			else if(PleIQDataTrackable.IsJCS2())
			{
				env = 2;
			}
			else if(PleIQDataTrackable.IsJCS3())
			{
				env = 3;
			}

			// obj is registered with gen before the environment, which is added with false.
			gen.SetExp(obj);
			gen.AddEnvironment(exp.GetEnvironment(env), false);
		}
		else if (c == "cover_ja")
		{
			// No component is added: obj must already carry a Companion_Cube, or GetComponent
			// returns null and the call throws.
			obj.GetComponent<Companion_Cube>().CreateOutline();
		}
		else if (c == "stand_mx_2024")
		{
			Stand_FIL_2024_Experience exp = obj.AddComponent<Stand_FIL_2024_Experience>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "table_chairs")
		{
			Table_Chairs_Experience exp = obj.AddComponent<Table_Chairs_Experience>();
			// This call passes true as the eighth AddText3D argument, which the other cover-style
			// branches leave out.
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp, null, true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "friendship_beto")
		{
			Friendship_Beto_Experience exp = obj.AddComponent<Friendship_Beto_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "cow_notebook")
		{
			Cow_Notebook_Experience exp = obj.AddComponent<Cow_Notebook_Experience>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if(c == "rainbow_beto")
		{
			Rainbow_Beto_Experience exp = obj.AddComponent<Rainbow_Beto_Experience>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if(c == "beto_robot")
		{
			Beto_Robot_Experience exp = obj.AddComponent<Beto_Robot_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp, null, true, true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "sytaro_pronouns")
		{
			Sytaro_Pronouns_Experience exp = obj.AddComponent<Sytaro_Pronouns_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "redcap_story")
		{
			Redcap_Story_Experience exp = obj.AddComponent<Redcap_Story_Experience>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "ducks")
		{
			Ducks_Experience exp = obj.AddComponent<Ducks_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "sytaro_paint")
		{
			Sytaro_Paint_Experience exp = obj.AddComponent<Sytaro_Paint_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "latin_legends")
		{
			Latin_Legends_Experience exp = obj.AddComponent<Latin_Legends_Experience>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "beto_diphthong")
		{
			Beto_Diphthong_Experience exp = obj.AddComponent<Beto_Diphthong_Experience>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "beto_hiatus")
		{
			Beto_Hiatus_Experience exp = obj.AddComponent<Beto_Hiatus_Experience>();
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "turtle_sand")
		{
			Turtle_Sand_Experience exp = obj.AddComponent<Turtle_Sand_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp, null, true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "beto_sonix")
		{
			Beto_Sonix_Experience exp = obj.AddComponent<Beto_Sonix_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp, null, true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else if (c == "beto_rocket")
		{
			Beto_Rocket_Experience exp = obj.AddComponent<Beto_Rocket_Experience>();
			gen.AddText3D(obj, exp.cha, exp.sub, true, fl, os, exp, null, true);
			gen.AddEnvironment(exp.GetEnvironment(), true);
		}
		else
		{
			// Fallback for any slug not matched above. A pet character is built only in Calbenix
			// mode while a pet scan is pending; otherwise nothing is created.
			if(DataController.instance.IsCalbenixMode() && UIGridShelfPetsSelection.needScanPet)
			{
				Debug.Log("<calbenix> - ENTER SEE PET MODE");
				CalbenixPet_Experience exp = obj.AddComponent<CalbenixPet_Experience>();

				// The null checks only log. AddCharacterExp still runs next, so a null gen throws
				// there.
				if (gen == null) 
				{
					Debug.Log("<calbenix> - GEN NULL");
				}

				if (referenced == null) 
				{
					Debug.Log ("<calbenix> - CHA NULL");
				}

				gen.AddCharacterExp(exp.GetCharacter(referenced), true);
			}
		}
	}

	/// <summary>
	/// Alternative entry that builds from local Resources with no download, loader state or
	/// ExperienceTV intro. Only slug, obj and gen are replaced; slugEnv and the stored flags keep
	/// their earlier values.
	/// </summary>
	public void PrepareOther(string slug, GameObject obj, WelveLorGeneration gen)
	{
		Debug.Log ("<experience><bundle> = PrepareOther()");
		this.slug = slug;
		this.obj = obj;
		this.gen = gen;
		SetOther ();
	}

	/// <summary>
	/// Maps the local slugs to a fixed transform. Every case uses scale 0.5 and a 180° turn about
	/// Y, and any other slug does nothing.
	/// </summary>
	public void SetOther()
	{
		Debug.Log("<experience><bundle> = SetOther() " + this.slug);
		if(this.slug == "blackboard_sound_1")
		{
			// Example: "blackboard_sound_1" is placed at x -1.5, z 0.7, while sound_2 and sound_3
			// share x -1.5, z -2.5.
			CreateBlackboard(slug, 0.5f, new Vector3(-1.5f,0,0.7f), new Vector3(0,180,0));
		}
		else if (this.slug == "blackboard_sound_2")
		{
			CreateBlackboard(slug, 0.5f, new Vector3(-1.5f,0,-2.5f), new Vector3(0,180,0));
		}
		else if (this.slug == "blackboard_sound_3")
		{
			CreateBlackboard(slug, 0.5f, new Vector3(-1.5f,0,-2.5f), new Vector3(0,180,0));
		}
		else if(this.slug == "blackboard_sound_4")
		{
			CreateBlackboard(slug, 0.5f, new Vector3(-1.63f,0,-2.26f), new Vector3(0,180,0));
		}
		else if(this.slug == "blackboard_sound_5")
		{
			CreateBlackboard(slug, 0.5f, new Vector3(0,0,-2.26f), new Vector3(0,180,0));
		}
		else if (this.slug == "lin_vis_medial_consonant_exp_1")
		{
			CreateExpKite(slug, 0.5f, new Vector3(0f,0,0), new Vector3(0,180,0));
		}
	}

	/// <summary>
	/// Loads "Prefabs/CX/Blackboards/" plus the slug, so all five blackboard prefabs must carry
	/// LIN_VIS_Blackboard_Sound_1 on their root. A missing prefab or component makes the following
	/// lines throw.
	/// </summary>
	void CreateBlackboard(string slug, float sca, Vector3 pos, Vector3 rot)
	{
		isBlackboard = true;
		GameObject referenced = Instantiate(Resources.Load("Prefabs/CX/Blackboards/" + slug)) as GameObject;
		blackboard = referenced.GetComponent<LIN_VIS_Blackboard_Sound_1> ();
		// The back-reference lets the blackboard reach this loader.
		blackboard.visualLoader = this;
		// Scale, position and rotation are applied to the root before it is handed to gen. The
		// same value is used on all three axes, for example 0.5 gives half size.
		SetScale(referenced, sca, sca, sca);
		SetPosition(referenced, pos.x, pos.y, pos.z );
		SetRotation(referenced, rot.x, rot.y, rot.z);
		// Added with false, like the other locally loaded objects in this path.
		gen.AddCharacterExp(referenced, false);
	}

	/// <summary>
	/// Same steps as CreateBlackboard, but the prefab is read directly under "Prefabs/CX/". The
	/// kite component is taken from the first child, so the prefab must have at least one child
	/// that carries it.
	/// </summary>
	void CreateExpKite(string slug, float sca, Vector3 pos, Vector3 rot)
	{
		isExpKite = true;
		GameObject referenced = Instantiate(Resources.Load("Prefabs/CX/" + slug)) as GameObject;
		expKite = referenced.transform.GetChild (0).GetComponent<LIN_VIS_Medial_Consonant_Exp_1>();
		expKite.visualLoader = this;
		SetScale(referenced, sca, sca, sca);
		SetPosition(referenced, pos.x, pos.y, pos.z );
		SetRotation(referenced, rot.x, rot.y, rot.z);
		gen.AddCharacterExp(referenced, false);
	}

	/// <summary>
	/// Creates the loading indicator from the controller's prefab at unit scale, origin and no
	/// rotation. It records its handler in vlh with a back-reference to this loader and starts it
	/// in the loading state. It should be called before PrepareExperience so that RunDownload can
	/// reach vlh.
	/// </summary>
	public GameObject GetCharacter()
	{
		GameObject referenced = Instantiate(PleIQARController.instance.objVisualLoaderExp);

		vlh = referenced.GetComponent<VisualLoaderHandler> ();
		vlh.visualLoaderMain = this;
		SetScale(referenced, 1f, 1f, 1f);
		SetPosition(referenced, 0f, 0f, 0f );
		SetRotation(referenced, 0f, 0f, 0f);

		vlh.SetLoading ();
		return referenced;
	}

	/// <summary>
	/// Retry path: the indicator returns to loading, and the download restarts with the stored
	/// slug, slugEnv and dependencies after a one-second pause.
	/// </summary>
	public void TouchLoaderError()
	{
		vlh.SetLoading ();
		TryDownload (true);
	}

	/// <summary>
	/// Destroys whatever is the first child of this component's transform. At least one child must
	/// exist, or GetChild throws.
	/// </summary>
	public void DestroyLoader()
	{
		Destroy(this.transform.GetChild (0).gameObject);
	}
}
