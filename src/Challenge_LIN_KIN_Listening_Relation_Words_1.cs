/*
 * Sets up a matching round in which each audio clip must be joined to the word or picture it
 * names. It feeds the question data into RelationActivityChallengeBase. Start groups the questions
 * by level and shuffles each group, then plays the intro clip before calling NewGame. For each
 * round, GenerateObjects adds one speaker handle per chosen question and then a shuffled set of
 * answer handles. The answers are keyed by audio_id + "_w" and marked the first pair as the hint
 * example.
 */
using System;
using System.Linq;
using UnityEngine;

public class Challenge_LIN_KIN_Listening_Relation_Words_1 : RelationActivityChallengeBase
{
    public QuestionPair[] questions;
    public QuestionPair[][] questionsPerLevel;
    
    [Serializable]
    public class QuestionPair
    {
        public string text;
        public string sprite_id;
        public string audio_id;
        public int level;
    }
    
    private string introText = "Ayúdame a unir cada audio con el objeto que corresponda.";
    private AudioClip introClip;

    private Texture2D speakerIcon;

    /// <summary>
    /// Running cursor into the current level's questions. It is never reset, so successive rounds
    /// continue where the last one stopped.
    /// </summary>
    private int qid = 0;
    
    public CircleHandle textPrefab;
    public CircleHandle spritePrefab;

    private System.Collections.IEnumerator PlayIntro()
    {
        handHint.gameObject.SetActive(false);
        ChallengeController.instance.ShowUICanvas();

        UIViewsController.instance.companionMsg.ShowMessage();

        UIViewsController.instance.companionMsg.SetLinesByLeght(introText);
        
        
        UIViewsController.instance.companionMsg.ShowMessage();
        
        // The wait below lasts the clip's length, so NewGame and the hand hint come only after the
        // intro finishes.
        this.audioSource.clip = introClip;
        this.audioSource.Play();

        yield return new WaitForSeconds(this.audioSource.clip.length);

        handHint.gameObject.SetActive(true);
        NewGame();
    }

    private void Start()
    {
        complexity = TypeComplexity.Moderate;

        acSlug = "UAC_LREWO1";

        matchings = new System.Collections.Generic.Dictionary<string, string>();
        // One entry per level, giving the number of pairs each round shows.
        optionsPerLevel = new[] { 3, 4, 5 };

        // Builds one question array for each optionsPerLevel entry, holding the questions whose
        // level field matches the index the mapper passes.
        questionsPerLevel = MathUtils.MapArray(optionsPerLevel, (l, i) => questions.Where(q => q.level == i).ToArray());
        foreach (var qs in questionsPerLevel) MathUtils.Shuffle(qs);

        slug = "LIN_KIN_Listening_Relation_Words_1";
        instructionText = "Escucha el audio y une con el objeto que corresponda.";
        this.Init(false);
        
        speakerIcon = vfs.Get<Texture2D>("speaker_icon");
        introClip = vfs.Get<AudioClip>("Sounds/Instructions/intro_clip");
        
        StartCoroutine(PlayIntro());
    }

    protected override void GenerateObjects(int numOptions)
    {
        var qs = new System.Collections.Generic.List<QuestionPair>();
        QuestionPair example = null;
        for (var i = 0; i < numOptions; i++)
        {
            // Takes questions round-robin. With 4 questions and 3 options, the first call takes 0,
            // 1, 2 and the next takes 3, 0, 1. A group smaller than numOptions repeats questions
            // within one round.
            QuestionPair q = this.questionsPerLevel[this.currentLevel][(this.qid++) % this.questionsPerLevel[this.currentLevel].Length];
            qs.Add(q);
            var clip = vfs.Get<AudioClip>(q.audio_id);
            var h = this.AddHandle(q.audio_id, false, q.audio_id, clip, speakerIcon);
            
            // Only the first handle added while exampleObject is empty becomes the hint start; its
            // question is remembered to find the matching end.
            if (exampleObject == null)
            {
                exampleObject = h.mark.transform;
                example = q;
            }
        }
        MathUtils.Shuffle(qs);
        foreach (var q in qs)
        {
            // Empty text selects the sprite prefab and the sprite-texture overload; otherwise the
            // text prefab and text overload are used.
            this.letterPrefab = q.text != "" ? this.textPrefab : this.spritePrefab;
            var h = q.text != "" ? this.AddHandle(q.audio_id + "_w", true, q.audio_id, vfs.Get<AudioClip>(q.audio_id), q.text) : this.AddHandle(q.audio_id + "_w", true, q.audio_id, vfs.Get<AudioClip>(q.audio_id), vfs.Get<Texture2D>(q.sprite_id));
            
            if (q == example)
            {
                exampleEnd = h.mark.transform;
            }
        }
    }
}
