/*
 * Configures an inherited bubble-capture game from Inspector data, where each LevelDef supplies
 * correct and incorrect words and the overrides feed them into the base class's hooks. Start
 * copies the slug and instruction names into inherited fields before calling base.Start.
 * InitLevelBar sizes the progress bar from each level's correct-word count, and AddObjects spawns
 * one bubble per word of the current levelIndex through AddObject. Each bubble carries its word's
 * achievement-card option, which SetACBySlug later reads, falling back to achievementCard.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using TMPro;

public class Challenge_Capture_Words_Generic : LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1
{
    public string slug = "LIN_VIS_Recognize_Diphthong_Words";
    public string instruction = "LIN_VIS_Recognize_Diphthong_Words_intro";
    public string incorrectInstructionName = "LIN_VIS_Recognize_Diphthong_Words_incorrect";

    [Serializable]
    public class WordDef
    {
        [ExperienceAudio]
        public string audioId;
        public string text;
        public string ac;
    }

    [Serializable]
    public class LevelDef
    {
        /// <summary>
        /// Pools to draw from; a level uses only the first correctWordsCount and
        /// incorrectWordsCount entries, so each count must not exceed the length of its array.
        /// </summary>
        public WordDef[]	correctWords;
        public WordDef[]	incorrectWords;

        public int			correctWordsCount;
        public int			incorrectWordsCount;
    }

    public enum CompanionType : int
    {
        PLEIQ,
        SYTARO,
        BETO
    }

    public CompanionType companionType = CompanionType.PLEIQ;
    public Transform lookAtTransform;
    public LevelDef[] levelDefs;
    public string achievementCard;

    protected override void InitLevelBar()
    {
        // Level numbers are one-based and each target is the level's correct-word count, e.g.
        // counts 3 and 4 give Level(1,3) and Level(2,4).
        ChallengeController.instance.leverBar.SetLevelInfo(levelDefs.Select((p, nl) => new NorriRex.Level(nl+1, p.correctWordsCount)).ToArray(), 0, false);
    }

    protected override void NewGame()
    {
        canShoot = true;
        StartCoroutine(PlayInstruction(i0_level_intro, false, () =>
        {
          
        }));
    }

	protected override void SetACBySlug(LIN_VIS_Capture_Final_Syllable_1.ObjectBubble bubble)
	{
		// Only an exactly empty ac falls back to the shared achievementCard; any other value, null
		// included, is used as it is.
		if (bubble.ac != "") {
			acSlug = bubble.ac;
		} else
			acSlug = achievementCard;
	}

    protected override void Start()
    {
        rejectEquals = false;
        challengeSlug = slug;
        instructionName = instruction;
        incorrectInstruction = incorrectInstructionName;
        // The Inspector values are placed in the inherited fields before base.Start() is called,
        // so they are already set when it runs.
        base.Start();
      
        if (companionType == CompanionType.SYTARO) {
            UIViewsController.instance.companionMsg.SetSytaroBanner ();
        }else if(companionType == CompanionType.BETO){
			UIViewsController.instance.companionMsg.SetBetoBanner();
		}
    }

    protected override void AddObjects()
    {
        var correctWords = levelDefs[levelIndex].correctWords;
        var incorrectWords = levelDefs[levelIndex].incorrectWords;

        optionsPerLevel = levelDefs[levelIndex].correctWordsCount;

        // Both pools pass through MathUtils.Mess before the loops below take entries from the
        // front of each array.
        MathUtils.Mess(correctWords);
        MathUtils.Mess(incorrectWords);

        for (int i = 0; i < levelDefs[levelIndex].correctWordsCount; i++)
        {
            AddObject(correctWords[i], true);
        }

        for (int i = 0; i < levelDefs[levelIndex].incorrectWordsCount; i++)
        {
            AddObject(incorrectWords[i], false);
        }
    }

    protected LIN_VIS_Capture_Final_Syllable_1.ObjectBubble AddObject(WordDef w, bool isCorrect)
    {
        var obj = UnityEngine.Object.Instantiate(bubblePrefab).GetComponent<LIN_VIS_Capture_Final_Syllable_1.ObjectBubble>();
        var text = obj.GetComponentInChildren<TMP_Text>();

        text.text = w.text;
        obj.lookAt = lookAtTransform;
        obj.rotSpeed = 0;
        obj.rightAnswer = isCorrect;
        
        obj.targetPoint = targetPoint;

        // The audio id doubles as the bubble's id; a missing clip leaves clip null, which
        // IntegrityCheck reports.
        obj.clip = soundsVfs.Get<AudioClip>(w.audioId);
        obj.ob = text.gameObject;
        obj.id = w.audioId;
        obj.ac = w.ac;

        addedObjects.Add(obj);
        return obj;
    }

    /// <summary>
    /// Checks every word of every level, correct and incorrect alike, against soundsVfs and logs
    /// one error per missing clip without stopping the game.
    /// </summary>
    protected override void IntegrityCheck()
    {
        string ab = "";

        foreach (var f in levelDefs)
        {
            foreach (var w in f.correctWords.Concat(f.incorrectWords))
            {
                if (soundsVfs.Get<AudioClip>(w.audioId) == null)
                {
                    Debug.LogError("<error> - Audio not found: " + w.audioId);
                }
            }
        }

        Debug.Log("ab: \n" + ab);
    }


    protected override void LoadData()
    {
        // No matching table or object list is built here, because the words come from levelDefs
        // instead.
        objectMatchings = new Dictionary<string, string>();

        objectsToUse = new string[0];
    }
}
