/*
 * Runs a rhyme-matching challenge built on RelationActivityChallengeBase. Start shuffles the
 * question pairs, sets the base settings and calls Init, then plays the intro. The intro calls
 * NewGame when it ends. GenerateObjects makes a handle for each word of each pair and links the
 * two words of a pair through the first word's audio_id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using NorriRex;

[RequireComponent(typeof(RelationPointerController))]
public class Challenge_LIN_KIN_Words_Rhyme_Relation_1 : RelationActivityChallengeBase
{
    [System.Serializable]
    public class OptionC
    {
        public string text;
        public string audio_id;
    }
    [System.Serializable]
    public class QuestionPair
    {
        public OptionC a;
        public OptionC b;
    }
    public QuestionPair[] questions;
	HashSet<string> usedExamples = new HashSet<string>();
	string introText = "Ayúdame a unir las palabras que riman.";
	AudioClip introClip;
	/// <summary>
	/// Index of the next unused pair. It is never reset, so each call to GenerateObjects needs
	/// numOptions more pairs after it.
	/// </summary>
	int qid;

	/// <summary>
	/// Hides the hand hint until the intro clip has finished, then shows it and starts the game.
	/// </summary>
	IEnumerator PlayIntro()
	{
		handHint.gameObject.SetActive(false);
		ChallengeController.instance.ShowUICanvas();
		UIViewsController.instance.companionMsg.ShowMessage();
		UIViewsController.instance.companionMsg.SetLinesByLeght(introText);
		UIViewsController.instance.companionMsg.ShowMessage();
		audioSource.clip = introClip;
		audioSource.Play();
		yield return new WaitForSeconds(audioSource.clip.length);
		handHint.gameObject.SetActive(true);
		NewGame();
	}

    // Use this for initialization
    IEnumerator Start()
    {
        // Waits one frame before setting up.
        yield return null;
		MathUtils.Shuffle(questions);

		complexity = TypeComplexity.Moderate;
		matchings = new Dictionary<string, string>();
		optionsPerLevel = new int[] { 3, 4, 5 };
		acSlug = "UAC_WORR1";
		slug = "LIN_KIN_Words_Rhyme_Relation_1";
		instructionText = "Une las palabras que riman.";
        Init(false);
		introClip = vfs.Get<AudioClip>("Sounds/Instructions/intro_clip");
		StartCoroutine(PlayIntro());
    }

	/// <summary>
	/// First adds each pair's "a" handle in shuffled question order. The first handle becomes the
	/// hint start if none is set yet. The pairs are then shuffled again and each "b" handle is
	/// added with a's audio_id as its key, so both sides of a pair share that key. The "b" of the
	/// hint pair becomes the hint end.
	/// </summary>
	protected override void GenerateObjects(int numOptions)
	{
		List<QuestionPair> qpList = new List<QuestionPair>();
		QuestionPair px = null;
		for(int i=0; i<numOptions; ++i)
		{
			var q = questions[qid++];
			qpList.Add(q);
			var ch = AddHandle(q.a.audio_id, false, q.a.audio_id, vfs.Get<AudioClip>(q.a.audio_id), q.a.text);
			if(exampleObject == null)
			{
				exampleObject = ch.mark.transform;
				px = q;
			}
		}
		MathUtils.Shuffle(qpList);
		foreach(var q in qpList)
		{
			var ch = AddHandle(q.b.audio_id, true, q.a.audio_id, vfs.Get<AudioClip>(q.b.audio_id), q.b.text);
			if(q == px)
			{
				exampleEnd = ch.mark.transform;
			}
		}
	}
}
