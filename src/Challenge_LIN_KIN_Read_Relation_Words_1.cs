/*
 * Runs a reading activity in which each written word is joined to its matching picture. Start
 * groups the question bank into one shuffled array per level, configures the base class from
 * public fields and plays the intro. Each round, GenerateObjects takes numOptions entries from the
 * current level's array through a rotating cursor. It adds one picture handle per entry, then one
 * word handle per entry in shuffled order. The first picture and its word become the example's end
 * and start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class Challenge_LIN_KIN_Read_Relation_Words_1 : RelationActivityChallengeBase
{
    [System.Serializable]
    public class QuestionPair
    {
        public string text;
        public string sprite_id;
        public string audio_id;
        /// <summary>
        /// Zero-based level index, matched against the index of each entry in optionsPerLevel when
        /// the per-level arrays are built.
        /// </summary>
        public int level;
    }
    public QuestionPair[] questions;
    /// <summary>
    /// One array per entry of optionsPerLevel, each holding the questions of that level, shuffled
    /// once in Start.
    /// </summary>
    public QuestionPair[][] questionsPerLevel;
    AudioClip introClip;
    int qid = 0;

    public string introText = "Ayúdame a unir cada palabra con la imagen que corresponde";
    public string challengeInstructionText = "Une cada palabra con la imagen que corresponde.";
    public string achievementCardSlug = "UAC_RRWCH1";
    public string challengeSlug = "LIN_KIN_Read_Relation_Words_1";
    /// <summary>
    /// Number of pairs shown in each level's rounds. Its length also fixes how many per-level
    /// arrays are built.
    /// </summary>
    public int[] levelOptions = new int[] { 3, 3, 3 };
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
    void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        acSlug = achievementCardSlug;
        matchings = new Dictionary<string, string>();
        optionsPerLevel = levelOptions;
        // The lambda keeps only questions whose level equals its index parameter i. With three
        // entries in levelOptions, the questions fall into buckets for levels 0, 1 and 2.
        questionsPerLevel = MathUtils.MapArray(optionsPerLevel, (int l, int i) => questions.Where(q => q.level == i).ToArray());
        foreach (var q in questionsPerLevel) MathUtils.Shuffle(q);

        slug = challengeSlug;
        instructionText = challengeInstructionText;
        Init(false);
        introClip = vfs.Get<AudioClip>("Sounds/Instructions/intro_clip", true);
        StartCoroutine(PlayIntro());
    }

    protected override void GenerateObjects(int numOptions)
    {
        var pairs = new List<QuestionPair>();
        QuestionPair presentation = null;
        // Cleared at the start of each round so that the first picture placed in this round
        // becomes the example end.
        exampleEnd = null;
        for (var i = 0; i < numOptions; i++)
        {
            // qid is shared by all levels and wraps with the modulo of the current bucket's
            // length. For example, with 5 questions in the bucket and qid at 6, entry 1 is taken.
            QuestionPair p = questionsPerLevel[currentLevel / levelDivider][(qid++) % questionsPerLevel[currentLevel / levelDivider].Length];
            pairs.Add(p);
            var pic = AddHandle(p.audio_id, false, p.audio_id,
                vfs.Get<AudioClip>(p.audio_id, true), vfs.Get<Texture2D>(p.sprite_id, true));
            if (exampleEnd == null)
            {
                exampleEnd = pic.mark.transform;
                presentation = p;
            }
        }
        MathUtils.Shuffle(pairs);
        foreach (var p in pairs)
        {
            // The "_w" suffix keeps the word handle's id distinct from the picture's. Both handles
            // pass audio_id as the third argument, and the word reuses the picture's audio clip.
            var word = AddHandle(p.audio_id + "_w", true, p.audio_id,
                vfs.Get<AudioClip>(p.audio_id, true), p.text);
            if (p == presentation)
            {
                exampleObject = word.mark.transform;
            }
        }
    }
}
