/*
 * Runs a kinder reading activity in which children draw lines to pair each singular word with its
 * plural. Start shuffles the question bank once, configures the base class and starts PlayIntro.
 * PlayIntro plays the intro clip and then calls NewGame. For each round, GenerateObjects takes
 * pairs for the current level from a rotating cursor. It adds one handle per singular, then one
 * handle per plural in a shuffled order. The first pair becomes the demonstrated example.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class Challenge_LIN_KIN_Read_Relation_1 : RelationActivityChallengeBase
{
    /// <summary>
    /// One side of a pair: the label shown on the handle, plus the keys used to load its texture
    /// and audio clip.
    /// </summary>
    [System.Serializable]
    public class OptionC
    {
        public string text;
        public string sprite_id;
        public string audio_id;
    }
    [System.Serializable]
    public class QuestionPair
    {
        public OptionC singular;
        public OptionC plural;
        /// <summary>
        /// A levelId of 0 lets the pair appear at any level. Any other value is compared, after
        /// subtracting 1, with currentLevel / levelDivider.
        /// </summary>
        public int levelId;
    }
    public QuestionPair[] questions;
    AudioClip introClip;
    /// <summary>
    /// Rotating read cursor into questions. It persists across rounds, so successive rounds keep
    /// scanning from where the last one stopped.
    /// </summary>
    int qid = 0;

    HashSet<string> usedExamples = new HashSet<string>();

    /// <summary>
    /// Hides the hand hint while the intro clip plays. It shows the hint again only after waiting
    /// the clip's full length, then starts the first round.
    /// </summary>
    IEnumerator PlayIntro()
    {
        handHint.gameObject.SetActive(false);
        ChallengeController.instance.ShowUICanvas();
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
        UIViewsController.instance.companionMsg.SetLinesByLeght(introText);
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
        audioSource.clip = introClip;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);
        handHint.gameObject.SetActive(true);
        NewGame();
    }
    string introText = "Ayúdame a leer las palabras para unir su singular y plural.";
    void Start()
    {
        // Shuffled once here, so each session walks the bank in a different order through qid.
        MathUtils.Shuffle(questions);
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        acSlug = "UAC_RERE1";
        matchings = new Dictionary<string, string>();
        optionsPerLevel = new int[] { 2, 3, 4 };
        slug = "LIN_KIN_Read_Relation_1";
        instructionText = "Lee las palabras y une con una línea.";
        Init(false);
        introClip = vfs.Get<AudioClip>("Sounds/Instructions/intro_clip", true);
        StartCoroutine(PlayIntro());
    }

    protected override void GenerateObjects(int numOptions)
    {
        var pairs = new List<QuestionPair>();
        QuestionPair presentation = null;
        for (var i = 0; i < numOptions; i++)
        {
            QuestionPair p;
            var cnt = 0;
            // Advances qid until it finds a pair whose levelId is 0 or matches the level bucket,
            // or until one full cycle has been checked. For example, if currentLevel /
            // levelDivider is 1, pairs with levelId 2 or 0 are accepted.
            do
            {
                p = questions[qid];
                qid = (qid + 1) % questions.Length;
                cnt++;
            }
            while (cnt < questions.Length && (p.levelId != 0 && (p.levelId - 1) != currentLevel / levelDivider));
            // After a full cycle with no match, an error is logged and the last pair examined is
            // used anyway.
            if (cnt == questions.Length) Debug.LogError("cant find correct question " + currentLevel / levelDivider);
            pairs.Add(p);
            // The third argument is the singular's audio_id on both the singular and the plural
            // handle of a pair.
            var singularHande = AddHandle(p.singular.audio_id, false, p.singular.audio_id,
                vfs.Get<AudioClip>(p.singular.audio_id, true), vfs.Get<Texture2D>(p.singular.sprite_id, true));
            singularHande.GetComponentInChildren<Text>().text = p.singular.text;
            // Only the first singular placed in the round becomes the example start; its pair is
            // remembered so its plural can become the example end.
            if (exampleObject == null)
            {
                exampleObject = singularHande.mark.transform;
                presentation = p;
            }
        }
        // Shuffling before placing the plurals keeps each plural from lining up with its singular.
        MathUtils.Shuffle(pairs);
        foreach (var p in pairs)
        {
            var pluralHande = AddHandle(p.plural.audio_id, true, p.singular.audio_id,
                vfs.Get<AudioClip>(p.plural.audio_id, true), vfs.Get<Texture2D>(p.plural.sprite_id, true));
            pluralHande.GetComponentInChildren<Text>().text = p.plural.text;
            if (p == presentation)
            {
                exampleEnd = pluralHande.mark.transform;
            }
        }
    }
}
