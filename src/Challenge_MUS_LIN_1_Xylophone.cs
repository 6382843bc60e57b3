/*
 * Runs a xylophone ear-training challenge. Start names each key for the app language, loads the
 * instruction and note voice clips, shuffles the note order and builds the level list. SetLevel
 * and NextNote then present one target note as a 3D word while its key sound and spoken name play.
 * A tap on a key reaches OnKeyTouch through NoteKey, and KeyTouchCoroutine compares that key's
 * note with cnote, then updates the level bar, the answer card and the level. The static
 * NoteKey.keyAvailable gate is shared by all keys: it closes when a tap is handled and reopens in
 * NextNote or after a wrong answer, so only one answer is judged at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



using NorriRex;





public class Challenge_MUS_LIN_1_Xylophone: Challenge
{
    [Header("MUS_LIN_1_Xylophone")]
    public GameObject canvasChallenge;
    public Challenge_MUS_LIN_1_Xylophone_CanvasAux canvasAux;


    public GameObject w3d_o;
    public GameObject xylo;

    public AudioSource voice_as;
    public AudioSource good;
    public AudioSource bad;
    public AudioSource choose_b;
    /// <summary>
    /// Needs at least three sources: Start fills indexes 0 to 2 with instruction clips, and a wrong
    /// answer plays one of them picked at random.
    /// </summary>
    public AudioSource[] error_;

    /// <summary>
    /// Seconds between the end of the touch-a-bar instruction and the spoken note name, and also
    /// the delay before PlayNote repeats the name.
    /// </summary>
    public float timeBetweenChooseNoteSound = 0.1f;

    [System.Serializable]
    public class NoteInfo
    {
        public GameObject word_3d;
        public AudioClip voice_clip;
        public NoteKey key;
        /// <summary>
        /// Filled in Start from the language note list and compared with the target note, so "DO_"
        /// and "C_" stay distinct from "DO" and "C".
        /// </summary>
        public string note;
		public string voice_audio_name;
    }

    [Header("NEW AUDIOSOURCES")]
    public AudioSource teacherVoice;

    /// <summary>
    /// Static flag telling NextNote to play the touch-a-bar instruction before the note; it is set
    /// in Start and on each level win, and cleared once the instruction has played.
    /// </summary>
    private static bool newLevel;

    public AudioSource companionVoice;
    /// <summary>
    /// Points to notes_es or notes_en after Start; both lists end with a second, higher DO or C
    /// written with a trailing underscore.
    /// </summary>
    string[] notess = new string[0];
    string[] notes_es = new string[]{"DO","RE","MI","FA","SOL","LA","SI","DO_"};
    string[] notes_en = new string[]{"C","D","E","F","G","A","B","C_"};

   

	/// <summary>
	/// Maps English note names to the Spanish names used on the answer card, so in an EN session
	/// "G" is reported as "SOL".
	/// </summary>
	private Dictionary<string, string> conversionNote = new Dictionary<string, string> {
		{ "C", "DO" },
		{ "D", "RE" },
		{ "E", "MI" },
		{ "F", "FA" },
		{ "G", "SOL" },
		{ "A", "LA" },
		{ "B", "SI" },
		{ "C_", "DO_" }
	};

	/// <summary>
	/// Returns the Spanish name for an English note, or null for anything else; the ContainsKey
	/// check is case-sensitive, so "g" gives null.
	/// </summary>
	private string GetNoteConvert(string note)
	{
		if (conversionNote.ContainsKey(note)) 
		{
			UnityEngine.Debug.Log("<challenge> - Note convert: " + conversionNote[note.ToUpper()] + " from " + note );
			return conversionNote[note.ToUpper()];
		} 
		else 
		{
			return null;
		}
	}

    /// <summary>
    /// challengeLevels is passed to the level bar, and level is the Level whose CheckIfWin decides
    /// when to advance; numLv is the static index into the level bar's infoLevels.
    /// </summary>
    Level[] challengeLevels;
    Level level;
    static int numLv;

    VFS soundsVfs;

    /// <summary>
    /// Total width of the 3D word; in Spanish names the letters split it evenly.
    /// </summary>
    public float ww = 1f;
    public float sep = 0.5f;

    void Start()
    {
        soundsVfs = new VFS();

        Challenge.complexity = TypeComplexity.Moderate;
        ChallengeController.instance.PlayTimer();
        GetSizesCanvas( canvasChallenge );
        
        // LOAD VFS FOR INSTRUCTIONS
        if( ABManager.GetInstance() != null )
        {
            soundsVfs.useAB = true;

            // With asset bundles the instruction clips come from a per-language folder; otherwise
            // they come from this challenge's AssetBundle path, again per language.
            soundsVfs.AddLocation( "/" + DataController.lang.ToString().ToUpper() + "/" + "Sounds/Instructions/");
        }
        else
        {
            soundsVfs.AddLocation( "AssetBundle/Challenges/MUS_LIN_1_Xylophone/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }

        // NextNote and the wrong-answer branch wait on these clips' lengths.
        choose_b.clip = soundsVfs.Get<AudioClip>("teacher_touch_bar_generate_sound", true);
		error_[0].clip = soundsVfs.Get<AudioClip>("teacher_choose_another_bar", true);
		error_[1].clip = soundsVfs.Get<AudioClip>("teacher_try_again", true);
		error_[2].clip = soundsVfs.Get<AudioClip>("teacher_try_another_note", true);

		// Any language other than EN, in any letter case, uses the Spanish names, which the log
		// also labels as PT.
		if( string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase))
		{
			Debug.Log("<challenge><audio> = Note EN");
			notess = notes_en;
		}
		else
		{
			notess = notes_es;
			Debug.Log("<challenge><audio> = Note ES/PT");
		}

		// Keys take names in array order and wrap with the modulo, so with eight names a ninth key
		// would get the first key's name.
		for(int i=0; i < keys.Length; i++)
        {
            NoteInfo ni = keys[i];
            ni.note = notess[i%notess.Length];
            ni.key.note = ni.note;
            ni.key.challenge = this;
            ni.key.SetTextNoteInXylophone(ni.note);

			string toAudioClip;
			// The higher DO or C reuses the teacher clip of the lower one, so "DO_" asks for the
			// "DO" clip.
			if( !string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase) && ni.note.Equals("DO_"))
			{
				toAudioClip = "DO";
			}
			else if(string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase) && ni.note.Equals("C_"))
			{
				toAudioClip = "C";
			}
			else
			{
				toAudioClip = ni.note;
			}

			ni.voice_clip = GetAudioClipTeacherMusicalNote(toAudioClip);

            // index lets KeyTouchCoroutine find this NoteInfo from the touched key.
            ni.key.index = i;
        }

        // Must run after notess is chosen, because it shuffles a copy of that list.
        GenerateSequence();

        // Normal mode and activity viewing build the levels with larger second constructor values
        // (3, 3, 2, 2) than the other mode (2, 2, 1, 1).
        if( DataController.instance.IsNormalMode() || UIWindowsAccessActivities.viewActivityON )
        {
            challengeLevels = new Level[4]{ new Level(1,3), new Level(2,3), new Level(3,2), new Level(4,2) };
        }
        else
        {
            challengeLevels = new Level[4]{ new Level(1,2), new Level(2,2), new Level(3,1), new Level(4,1) };
        }



        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        // Makes the first note follow the touch-a-bar instruction.
        newLevel = true;
        SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
    }

	/// <summary>
	/// Applies the look of the level read from ChallengeController.currentLevel, then presents the
	/// next note. It runs at start and after every correct answer that does not end the challenge,
	/// so these changes are applied again each time.
	/// </summary>
	void SetLevel(Level lv)
    {

    

        numLv = ChallengeController.instance.currentLevel;

        // level is taken from the level list only while it is null; after that it changes only on
        // a win in KeyTouchCoroutine.
        if (level == null)
        {
            level = ChallengeController.instance.leverBar.infoLevels[numLv];
        }
        
        // Level 1 hides each key's N child, level 2 hides the L child that holds the note letter,
        // and level 3 fades the keys to gray, but only in normal mode or activity view.
        if(numLv == 1)
        {
            foreach(NoteInfo ni in keys)
            {
                ni.key.HideN();
            }                
        }

        
        if(numLv == 2)
        {
            foreach(NoteInfo ni in keys)
            {
                ni.key.HideL();
            }
        }
        
       
        if(numLv == 3)
        {
            if( DataController.instance.IsNormalMode() || UIWindowsAccessActivities.viewActivityON )
            {
                foreach(NoteInfo ni in keys)
                {
                    ni.key.GoGray();
                }
            }
        }

        NextNote();
    }

    /// <summary>
    /// Grows o from zero to its current scale after a random wait of 0.4 to 0.8 seconds. Each fixed
    /// step closes 10% of the remaining gap with damped speed, and the loop stops once both gap and
    /// speed fall under 0.01.
    /// </summary>
    IEnumerator showS(GameObject o)
    {
        float s = 0;
        float ss = o.transform.localScale.x;

        o.transform.localScale = new Vector3(s*ss, s*ss, s*ss);

        yield return new WaitForSeconds(Random.Range(0.0f,0.4f)+0.4f);

        float tg = 1.0f;
        float v = 0.0f;
        float p = 1;

        while(Mathf.Abs(p) > 0.01f || Mathf.Abs(v) > 0.01f)
        {

            v *= 0.8f;
            float a =(s + v*Time.fixedDeltaTime);
        
            p = tg-a;

            a += p*0.1f;
            v = (a-s)/Time.fixedDeltaTime;
            s = a;

            o.transform.localScale = new Vector3(s*ss, s*ss, s*ss);
            yield return new WaitForFixedUpdate();
        }
        

    }

    /// <summary>
    /// Shrinks o linearly to zero at 4 scale units per second, which takes about a quarter second,
    /// after a random wait of up to 0.4 seconds.
    /// </summary>
    IEnumerator hideS(GameObject o)
    {
        float s = 1;
        float ss = o.transform.localScale.x;

        o.transform.localScale = new Vector3(s*ss, s*ss, s*ss);

        yield return new WaitForSeconds(Random.Range(0.0f,0.4f));

        while(s > 0)
        {
            s -= Time.deltaTime*4.0f;
            if(s < 0) s = 0;
            o.transform.localScale = new Vector3(s*ss, s*ss, s*ss);
            yield return new WaitForEndOfFrame();
        }

    }

    /// <summary>
    /// Calls NextNote from a coroutine after a zero-second wait.
    /// </summary>
    IEnumerator goNextNote()
    {
        yield return new WaitForSeconds(0);
        NextNote();
    }

    /// <summary>
    /// Entry point for NoteKey taps; the judging runs as a coroutine so it can wait on the voice
    /// clips.
    /// </summary>
    public void OnKeyTouch(NoteKey k)
    {
        StartCoroutine(KeyTouchCoroutine(k));
    }

    IEnumerator KeyTouchCoroutine(NoteKey k)
    {
        // The shared gate drops repeat taps while an answer is being judged; it is closed here and
        // reopened by NextNote or by the wrong-answer branch.
        if(NoteKey.keyAvailable)
        {
            NoteKey.keyAvailable = false;

            // Levels 0 and 1 tint the visualizer with the colour NoteKey read at tap time; later
            // levels give no colour hint.
            if(numLv < 2)
            {
                eq.SetColor(k.color);
            }
            else
            {
                eq.SetColor( new Color(0.5f, 0.5f, 0.5f, 1.0f));    
            }

            if( choose_b.isPlaying )
            {
                choose_b.Stop();
            }

            // Speaks the touched key's note name and waits for it to finish before judging.
            teacherVoice.clip = keys[ k.index ].voice_clip;
            teacherVoice.Play();
            yield return new WaitForSeconds( teacherVoice.clip.length );
            Debug.Log("<challenge> - k.note: " + k.note + " cnote: " + cnote);


            // cnote keeps the raw sequence value, so the higher DO is matched as "DO_" and only
            // its own key counts.
            if(k.note == cnote)
            {
                Debug.Log("<challenge> OnKeyTouch() - Correct note");

                k.ShowCM();

                ChallengeController.instance.leverBar.IncreaseLevelBar();

                good.Play();

                yield return new WaitForSeconds( good.clip.length );

                // Remembered so NextNote can hide this checkmark when the following note appears.
                lk = k;

				companionVoice.clip = ChallengeController.instance.GetAudioClipRandomCongratulation( false );
				if( companionVoice.clip != null )
                {
					companionVoice.Play();

					yield return new WaitForSeconds(companionVoice.clip.length);
				}

				// Both branches give the card the Spanish upper-case name: EN notes are converted
				// first, so "C_" becomes "DO_".
				if( !string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase))
				{
					ChallengeController.instance.SetOptionInCard(cnote.ToUpper(),true,"UAC_RN" + cnote.ToUpper()); 
				}
				else
				{
					var newCnote = GetNoteConvert(cnote);
					ChallengeController.instance.SetOptionInCard(newCnote,true,"UAC_RN" + newCnote); 
				}

                // A win sets newLevel so the next note replays the instruction. Finishing level 3
                // ends the challenge, and any other level moves on to the next Level object.
                if( level.CheckIfWin() )
                {
					
                    newLevel = true;

                    if(numLv == 3)
                    {
                        ChallengeController.instance.finishChallenge = true;
                        numLv++;

                        yield return new WaitForSeconds(0.5f);
                    }
                    else
                    {
                        numLv++;
                        level = ChallengeController.instance.leverBar.infoLevels[numLv];
                    }

                    ( canvasChallenge.GetComponent("Canvas") as Canvas ).enabled = false;

                    // The challenge canvas stays disabled while the level-completed display shows
                    // for Challenge.timeShowLevelCompleted seconds.
                    ChallengeController.instance.HideUICanvas();

                    SetCameraElements3DInLevelCompleted( numLv, GetComponent<Canvas>() );

                    yield return new WaitForSeconds( Challenge.timeShowLevelCompleted );
                    FinishLevelCompleted( GetComponent<Canvas>(), numLv);

                    ( canvasChallenge.GetComponent("Canvas") as Canvas ).enabled = true;
                }

                // Runs after every correct answer, not only after a win: SetLevel presents the
                // next note, and keyAvailable stays closed until then.
                if(!ChallengeController.instance.finishChallenge)
                {
                    SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);

                    ChallengeController.instance.ShowUICanvas();
                }
            }
            else
            {
                // A wrong answer resets the level bar but keeps the same target note, and the gate
                // reopens at the end of this branch.
                Debug.Log("<challenge> OnKeyTouch() - Bad Note");
                bad.Play();

                ChallengeController.instance.leverBar.ResetLevelBar();

                yield return new WaitForSeconds( bad.clip.length );    

                // Random.Range with ints excludes the upper bound, so any of the error clips can
                // be picked.
                var ie = Random.Range(0,error_.Length);
                error_[ie].Play();




                yield return new WaitForSeconds( error_[ie].clip.length );

				if( !string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase))
				{
					ChallengeController.instance.SetOptionInCard(cnote.ToUpper(),false,"UAC_RN" + cnote.ToUpper()); 
				}
				else
				{
					var newCnote = GetNoteConvert(cnote);
					ChallengeController.instance.SetOptionInCard(newCnote,false,"UAC_RN" + newCnote); 
				}


                NoteKey.keyAvailable = true;
            }
        }
        
        yield break;
    }

    public NoteInfo[] keys;
    public GameObject[] note_3d_letters;
    string[] noteseq;
    string letters_path = "Prefabs/Letters Numbers/letter_";

    /// <summary>
    /// Builds noteseq as a shuffled copy of notess by doing as many random swaps as there are
    /// notes. When both picks match, b moves to the next slot, so each swap exchanges two
    /// positions. With eight names that is eight swaps, and NextNote cycles through this order for
    /// the rest of the challenge.
    /// </summary>
    void GenerateSequence()
    {
        noteseq = new string[notess.Length];
        for(int i=0; i < noteseq.Length; i++)
        {
            noteseq[i] = notess[i];
        }

        for(int i=0; i < noteseq.Length; i++)
        {
            int a = Random.Range(0, noteseq.Length);
            int b = Random.Range(0, noteseq.Length);
            if(b == a)
            {
                b = (b+1)%noteseq.Length;
            }

            string s = noteseq[a];
            noteseq[a] = noteseq[b];
            noteseq[b] = s;
        }
    }


    /// <summary>
    /// s_i is the next position in noteseq, cnote is the target note and cni is its NoteInfo.
    /// </summary>
    int s_i;
    string cnote;
    NoteInfo cni;

    public AudioVisualizer eq;

    NoteKey lk;

    /// <summary>
    /// Presents the target note: reopens the key gate, clears the last checkmark, builds a 3D word
    /// from letter prefabs, and plays the matching key sound and spoken name.
    /// </summary>
    void NextNote()
    {
        NoteKey.keyAvailable = true;

        if(lk != null)
        {
            lk.HideCM();
            lk = null;
        }

        string cs = noteseq[s_i];
        Debug.Log("<challenge> = Next Note() "+ cs);


        cnote = cs;
   
        var flagChangeNote = false;

		// The 3D word has no underscore letter, so the higher DO or C is spelled as the lower one
		// and flagged so the name can be restored below.
		if( !string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase) && cs.Equals("DO_"))
		{
            cs = "DO";
			flagChangeNote = true;
        }
		else if(string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase)  && cs.Equals("C_"))
		{
			cs = "C";
			flagChangeNote = true;
		}


        // The sequence wraps, so after the last note the shuffled order repeats from the start.
        s_i++;
        if(s_i >= noteseq.Length) s_i = 0;


        int i = 0;
        // The old word is not destroyed here; its CharTouchSound shrinks it to nothing and then
        // destroys it.
        if(last_ow != null) last_ow.GetComponent<CharTouchSound>().to_destroy = true;


        float cw;
		// Spanish names split ww evenly: with ww 1 and "SOL", cw is 1/3 and ixx is -1/3, so the
		// letters sit at x 1/3, 0 and -1/3. English names use a fixed 0.7 per letter.
		if( !string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase))
		{
			cw = ww/cs.Length;
		}
		else
		{
			cw = 0.7f;
		}
		
        float sc = cw;
        float ixx = -ww/2 + cw/2;

        last_ow = new GameObject();
        last_ow.transform.SetParent(w3d_o.transform);
        last_ow.transform.localPosition = new Vector3(0,0,0);
        last_ow.transform.localScale = new Vector3(1,1,1);
        last_ow.layer = 8;

        foreach(char c in cs)
        {
            // Each letter prefab is loaded from Resources by appending the letter itself to
            // letters_path.
            GameObject lw = Instantiate(Resources.Load(letters_path+c) as GameObject);
            lw.transform.SetParent(last_ow.transform);
            lw.layer = 8;

            lw.transform.localPosition = new Vector3(-(cw*i + ixx),0,0);
            lw.transform.localScale = new Vector3(sc,sc,sc);

            SetRotation(lw,0,0,0);


            i++;
        }

        CharTouchSound c_cb = last_ow.AddComponent<CharTouchSound>();

        SetRotation(w3d_o, 0, 5, 0);


        // Tapping the word repeats the spoken note name through PlayNote.
        c_cb.cb = new CharTouchSound.VoidCB( PlayNote );

		//En caso de haber corregido la nota, regresarla a la falsa nota
		if(flagChangeNote)
		{
            if( !string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase))
			{
				cs = "DO_";
			}
			else
			{
				cs = "C_";
			}


			flagChangeNote = false;
		}

        // Picks the first key whose note equals the restored name; the visualizer colour follows
        // the same rule as in KeyTouchCoroutine.
        for(int ki = 0; ki < keys.Length; ki++)
        {
            NoteInfo k = keys[ki];
            if(k.key.note == cs)
            {
                if(numLv < 2)
                {
                    eq.SetColor(k.key.color);
                }
                else
                {
                    eq.SetColor( new Color(0.5f, 0.5f, 0.5f, 1.0f) );   
                }

                cni = k;
                voice_as.clip = k.voice_clip;
                cni.key.oas.clip = cni.key.clip;

                // After a level start the touch-a-bar instruction plays first, the key sound
                // starts when it ends, and the name follows timeBetweenChooseNoteSound later;
                // otherwise both start after one second.
                if(newLevel == true)
                {
                    choose_b.Play();

                    cni.key.oas.PlayDelayed(choose_b.clip.length);
                    voice_as.PlayDelayed(choose_b.clip.length + timeBetweenChooseNoteSound);
                    newLevel = false;
                }
                else
                {
                    cni.key.oas.PlayDelayed(1);
                    voice_as.PlayDelayed(1);
                }
                break;
            }
        }
    }

    public GameObject ow;
    GameObject last_ow;

    /// <summary>
    /// Callback for taps on the 3D word; repeats the spoken name if NextNote has set a clip.
    /// </summary>
    private void PlayNote()
    {
        Debug.Log("<challenge> - Play 3D Note");
        if( voice_as.clip != null )
        {
            voice_as.PlayDelayed( timeBetweenChooseNoteSound );
        }
    }
}
