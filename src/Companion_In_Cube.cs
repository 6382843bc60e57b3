/*
 * Controls the companion shown on an AR cube or cover: setup, a small state machine around the
 * greeting and transformation animations, and touch-driven voice playback. Start caches the
 * Animator, audio, eyes and look target and records the intelligence on ChallengeController. It
 * then either schedules the transformation or applies accessories directly, and may play a hub
 * line. Update watches layer 0 and uses the companionInHi and companionInTrans flags to clear "id"
 * and apply accessories when the transformation is reached. OnMouseDown picks one mode flag in a
 * fixed order and plays the next clip of that cover, or a hello line when idle.
 */
using System.Collections;
using UnityEngine;

public class Companion_In_Cube : Experience
{
    private bool companionInHi;
    private bool companionInTrans;

    public bool showTransformation = true;
    private CharacterLook look;
    private CompanionEyes eyes;

    private VoiceSeq sequenceVoice;
    [HideInInspector]
    public Speak speakCompanion;

    public string typeCompanion;
    [HideInInspector]
    public string specialCompanion;

    /// <summary>
    /// Delay in seconds before the hello clip plays on touch. It is set to 1 on the INTRA path and
    /// keeps that value for later touches.
    /// </summary>
    private int time;

    /// <summary>
    /// Full-path hashes matched against layer 0's fullPathHash in Update and OnMouseDown.
    /// </summary>
    private int companionIdle = Animator.StringToHash("Companion In Cube State.companion_idle");
    private int companionHi = Animator.StringToHash("Companion In Cube State.companion_hello");
    private int companionTrans = Animator.StringToHash("Companion In Cube State.companion_transformation");

    [HideInInspector]
    public bool modeAdiv1;

    /// <summary>
    /// Position within a cover's sound cycle. Each Touch method advances its own index, except the
    /// VAL and FSC methods, which all share indexVL.
    /// </summary>
    private int indexCalbenix;

    private SoundsHandler coverSounds;

    [HideInInspector]
    public bool modeCal;
    private int indexCal;

    public bool modeVAL;
    private int indexVL;

    public bool modeFSC45T1;
    public bool modeFSC56T1;
    [HideInInspector]
    public bool modeStandMX;
    private int indexMX;

    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        SetAudiosCompanion();
        if (gameObject.GetComponent<CompanionEyes>() != null)
        {
            eyes = gameObject.GetComponent<CompanionEyes>();
        }
        AddCompanionLook();
        // Written before the INTER check below, which overrides it with "Interpersonal".
        ChallengeController.instance.companionIntelligence = typeCompanion;

        if (Companion_Cube.intelligenceInCube.Equals(INTELLIGENCE.INTRA))
        {

            // In INTRA mode the body and eyes face the mirror clone instead of the camera, and the
            // shadow gets an alpha-blended particle shader.
            MoveCompanionViewToMirror(GameObject.Find("Mirror(Clone)"));
            transform.Find("Companion_Shadow").gameObject.GetComponent<Renderer>().material.shader = Shader.Find("Particles/Alpha Blended");
        }

        speakCompanion = GetComponent<Speak>();
        // The transformation runs unless the tracked target is the companion cube itself or
        // showTransformation is off; otherwise accessories are applied without it.
        if (!PleIQDataTrackable.trackableFound.Equals("cube_07_companion") && showTransformation)
        {
            StartCoroutine(ShowTransformation());
        }
        else
        {
            StartCoroutine(PlayCompanionAccesoriesSwitcher());
        }

        if (Companion_Cube.intelligenceInCube.Equals(INTELLIGENCE.INTER))
        {
            ChallengeController.instance.companionIntelligence = "Interpersonal";
        }

        // CX hub audio takes precedence; Calbenix hub audio plays only when no CX audio is
        // pending.
        if (PleIQDataTrackable.cxPlayAudioHub)
        {
            PlayCXNameHub();
        }
        else if(PleIQDataTrackable.calbenixHubNeedAudio)
        {
            PlayCalbenixHub();
        }
    }

    private void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // Each flag is consumed when its state is reached. Reaching hello passes the turn to the
        // transformation flag and resets id to 0.
        if (stateInfo.fullPathHash == companionHi && companionInHi)
        {
            companionInHi = false;
            companionInTrans = true;
            anim.SetInteger("id", 0);
            return;
        }
        // Reaching the transformation resets id and applies the accessory type, with a non-empty
        // specialCompanion taking priority over typeCompanion.
        if (stateInfo.fullPathHash == companionTrans && companionInTrans)
        {
            companionInTrans = false;
            companionInHi = true;
            anim.SetInteger("id", 0);
            CompanionAccesoriesSwitcher companion = gameObject.GetComponent<CompanionAccesoriesSwitcher>();
            if (string.IsNullOrEmpty(specialCompanion))
            {
                companion.SetCompanionType(typeCompanion);
            }
            else
            {
                companion.SetCompanionType(specialCompanion);
            }
        }
    }

    public void TouchPlayCalbenix()
    {
        PrepareCoverSounds("cover_adiv1_ar(Clone)");
        // Example with three clips: taps play index 0 (with the hello animation via id 2), then 1,
        // then 2. The index then equals Count and wraps to 0, greeting again.
        if (coverSounds != null)
        {
            if (indexCalbenix == coverSounds.sounds.Count)
            {
                indexCalbenix = 0;
            }
            if (indexCalbenix == 0 && anim != null)
            {
                companionInHi = true;
                anim.SetInteger("id", 2);
            }
            sequenceVoice = new VoiceSeq(coverSounds.GetSound(indexCalbenix));
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
            indexCalbenix++;
        }
    }

    public void TouchPlayCoverCAL()
    {
        // Each CX mode and its S variant share one cover. If no mode matches and nothing is
        // cached, coverSounds stays null and the tap does nothing.
        if (DataController.cxMode.Equals(CXMODE.CAL11) || DataController.cxMode.Equals(CXMODE.CAL11S))
        {
            PrepareCoverSounds("rainbow_cover_cal(Clone)");
        }
        else if (DataController.cxMode.Equals(CXMODE.CAL12) || DataController.cxMode.Equals(CXMODE.CAL12S))
        {
            PrepareCoverSounds("forest_cover_cal12(Clone)");
        }
        else if (DataController.cxMode.Equals(CXMODE.CAL20) || DataController.cxMode.Equals(CXMODE.CAL20S))
        {
            PrepareCoverSounds("sports_cover_cal20(Clone)");
        }
        if (coverSounds != null)
        {
            if (indexCal == coverSounds.sounds.Count)
            {
                indexCal = 0;
            }
            if (indexCal == 0 && anim != null)
            {
                companionInHi = true;
                anim.SetInteger("id", 2);
            }
            sequenceVoice = new VoiceSeq(coverSounds.GetSound(indexCal));
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
            indexCal++;
        }
    }

    private void PrepareCoverSounds(string nameObject)
    {
        // The lookup runs only while coverSounds is unset. Once a handler is found, later calls
        // with other names keep using the cached one.
        if (coverSounds == null)
        {
            GameObject obj = GameObject.Find(nameObject);
            if (obj != null)
            {
                coverSounds = obj.GetComponent<SoundsHandler>();
            }
        }
    }

    public void TouchPlayCoverVAL()
    {
        PrepareCoverSounds("cover_val(Clone)");
        if (coverSounds != null)
        {
            // Cycles three clips: 0, 1, 2. The hello animation starts on the second clip (index
            // 1), not the first.
            if (indexVL == 3)
            {
                indexVL = 0;
            }
            if (indexVL == 1 && anim != null)
            {
                companionInHi = true;
                anim.SetInteger("id", 2);
            }
            sequenceVoice = new VoiceSeq(coverSounds.GetSound(indexVL));
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
            indexVL++;
        }
    }
    public void TouchPlayCoverFSC45T1()
    {
        PrepareCoverSounds("cover_fsc45_t1(Clone)");
        if (coverSounds != null)
        {
            // Cycles two clips, 0 then 1, with the hello animation on index 1. indexVL is shared
            // with the VAL and other FSC touch methods.
            if (indexVL == 2)
            {
                indexVL = 0;
            }
            if (indexVL == 1 && anim != null)
            {
                companionInHi = true;
                anim.SetInteger("id", 2);
            }
            sequenceVoice = new VoiceSeq(coverSounds.GetSound(indexVL));
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
            indexVL++;
        }
    }

    public void TouchPlayCoverFSC56T1()
    {
        PrepareCoverSounds("cover_fsc56_t1(Clone)");
        if (coverSounds != null)
        {
            if (indexVL == 2)
            {
                indexVL = 0;
            }
            if (indexVL == 1 && anim != null)
            {
                companionInHi = true;
                anim.SetInteger("id", 2);
            }
            sequenceVoice = new VoiceSeq(coverSounds.GetSound(indexVL));
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
            indexVL++;
        }
    }

    public void TouchPlayStandMX()
    {

        PrepareCoverSounds("stand_mx_2024(Clone)");
        if (coverSounds != null)
        {
            // Same two-clip cycle as the FSC covers, but on its own index.
            if (indexMX == 2)
            {
                indexMX = 0;
            }
            if (indexMX == 1 && anim != null)
            {
                companionInHi = true;
                anim.SetInteger("id", 2);
            }
            sequenceVoice = new VoiceSeq(coverSounds.GetSound(indexMX));
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
            indexMX++;
        }
    }

    public void PlayAudioByClip(AudioClip c)
    {
        if (c != null)
        {
            Debug.Log("<companion> " + c.name);
            sequenceVoice = new VoiceSeq(c);
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
        }
    }

    public void PrepareAudioByClip(AudioClip c)
    {
        // Plays immediately, like PlayAudioByClip, only without its log line.
        if (c != null)
        {
            sequenceVoice = new VoiceSeq(c);
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
        }
    }

    private void OnMouseDown()
    {
        Debug.Log("<companion> OnMouseDown() - modeAdiv1: " + modeAdiv1 + " modeCal: " + modeCal + " modeMX: " + modeStandMX + " modeFSC45T1: " + modeFSC45T1 + " modeFSC56T1: " + modeFSC56T1);
        // Only the first true mode flag is handled, in this order: Adiv1, CAL, StandMX, VAL,
        // FSC45T1, FSC56T1. With none set, a tap greets only from the idle state.
        if (modeAdiv1)
        {
            TouchPlayCalbenix();
        }
        else if (modeCal)
        {
            TouchPlayCoverCAL();
        }
        else if (modeStandMX)
        {
            TouchPlayStandMX();
        }
        else if (modeVAL)
        {
            TouchPlayCoverVAL();
        }
        else if (modeFSC45T1)
        {
            TouchPlayCoverFSC45T1();
        }
        else if (modeFSC56T1)
        {
            TouchPlayCoverFSC56T1();
        }
        else if (stateInfo.fullPathHash == companionIdle)
        {
            
            companionInHi = true;
            anim.SetInteger("id", 2);
            // The hello clip is reloaded when none is loaded yet or when WelveLorInfo.langChanged
            // is set.
            if (sounds[0].clip == null || WelveLorInfo.langChanged)
            {
                if (Companion_Cube.intelligenceInCube.Equals(INTELLIGENCE.INTRA))
                {
                    // INTRA turns the companion to the camera for the greeting, delays the clip by
                    // 1 s, and returns the view to the mirror after 3.5 s.
                    MoveCompanionViewToCamera(GameObject.Find("ARCamera"));
                    time = 1;
                    StartCoroutine(GoToBackLookMirror());
                }
                sounds[0].clip = GetAudioClip("Companion/companion_hello", "ALL");
            }
            StartCoroutine(PlayAudio(time));
        }
    }

    public void OnDestroy()
    {
        modeAdiv1 = false;
        modeCal = false;
        modeStandMX = false;
        modeVAL = false;
        modeFSC45T1 = false;
        modeFSC56T1 = false;
    }

    public void PlayCXNameHub()
    {
        if (PleIQDataTrackable.cxSlugAudioHub != null)
        {
            // Example: lang EN and slug "Abc" give "Sounds/CX/Hubs Companion/EN/hub_cx_abc".
            string path = "Sounds/CX/Hubs Companion/" + DataController.lang.ToString().ToUpper() + "/hub_cx_" + PleIQDataTrackable.cxSlugAudioHub.ToLower();
            Debug.Log("<audio><hub> PlayCXNameHub(): " + path);
            sounds[0].clip = Resources.Load(path) as AudioClip;
            if (sounds[0].clip != null)
            {
                StartCoroutine(PlayAudio(1f));
            }
            // Cleared even when loading failed, so each request plays at most once and a missing
            // clip is not retried.
            PleIQDataTrackable.cxPlayAudioHub = false;
        }
    }

    public void PlayCalbenixHub()
    {
        // The integer overload of Random.Range excludes the upper bound, so the phrase number is 1
        // to 5.
        int rand = Random.Range(1, 6);
        string path = "Sounds/Calbenix/Phrases Hubs/" + DataController.lang.ToString().ToUpper() + "/calbenix_companion_hub_" + rand;
        Debug.Log("<audio><hub> PlayCalbenixHub(): " + path);
        sounds[0].clip = Resources.Load(path) as AudioClip;
        if (sounds[0].clip != null)
        {
            StartCoroutine(PlayAudio(1f));
        }
        else
        {
            Debug.Log("<audio><hub> PlayCalbenixHub() - NULL PATH");
        }
        // Cleared whether or not the clip loaded.
        PleIQDataTrackable.calbenixHubNeedAudio = false;
    }

    public void AddCompanionLook()
    {
        // Always adds a new CharacterLook; the overload below adds one only when none is present.
        // The body and every child EyeLook share the ARCamera target.
        look = gameObject.AddComponent<CharacterLook>();
        look.target = GameObject.Find("ARCamera");
        look.delay = 0.5f;
        look.velocity = 0.5f;
        if (look.target != null)
        {
            EyeLook[] eyes = gameObject.GetComponentsInChildren<EyeLook>();
            if (eyes.Length > 0)
            {
                foreach (EyeLook eye in eyes)
                {
                    eye.target = look.target;
                }
            }
        }
    }

    public void AddCompanionLook(GameObject cam)
    {
        // When a CharacterLook already exists, the reference kept in look is reused rather than
        // fetched.
        if (GetComponent<CharacterLook>() == null)
        {
            look = gameObject.AddComponent<CharacterLook>();
        }
        look.target = cam;
        look.delay = 0.5f;
        look.velocity = 0.5f;
        if (look.target != null)
        {
            EyeLook[] eyes = gameObject.GetComponentsInChildren<EyeLook>();
            if (eyes.Length > 0)
            {
                foreach (EyeLook eye in eyes)
                {
                    eye.target = look.target;
                }
            }
        }
    }

    /// <summary>
    /// Retargets only the eyes; the body's CharacterLook keeps its target.
    /// </summary>
    public void SetOnlyEyes(GameObject t)
    {
        EyeLook[] eyes = gameObject.GetComponentsInChildren<EyeLook>();
        if (eyes.Length > 0)
        {
            foreach (EyeLook eye in eyes)
            {
                eye.target = t;
            }
        }
    }

    IEnumerator PlayCompanionAccesoriesSwitcher()
    {
        // A zero-second wait defers the accessory switch to a later frame instead of running it
        // inside Start.
        yield return new WaitForSeconds(0);
        gameObject.GetComponent<CompanionAccesoriesSwitcher>().SetCompanionType(typeCompanion);
    }

    IEnumerator ShowTransformation()
    {
        yield return new WaitForSeconds(1.5f);
        // Both flags are set and id 1 is written. Update then applies accessories once the
        // transformation state is reached.
        companionInTrans = true;
        companionInHi = true;
        anim.SetInteger("id", 1);
    }

    IEnumerator PlayAudio(float t)
    {
        yield return new WaitForSeconds(t);        
        // Reads sounds[0].clip when the wait ends, so a clip assigned during the delay is the one
        // played.
        sequenceVoice = new VoiceSeq(sounds[0].clip);
        speakCompanion.PlayVoiceSeq(sequenceVoice, false);
    }

    IEnumerator PlayAudio(AudioClip clip, float t)
    {
        yield return new WaitForSeconds(t);
        sequenceVoice = new VoiceSeq(clip);
        speakCompanion.PlayVoiceSeq(sequenceVoice, false);
    }

    public void PlayAudioOut(AudioClip clip, float s = 0)
    {
        StartCoroutine(PlayAudio(clip, s));
    }

    public void SetCongratsStuck()
    {
        Debug.Log("<companion> - SetCongratsStuck()");
        if (anim == null)
        {
            anim = gameObject.GetComponent<Animator>();
        }        
        // Writes id 3 directly, fetching the Animator first in case Start has not run.
        anim.SetInteger("id", 3);
    }

    public void PlayGreat()
    {
        // Prepares audio and Speak lazily so this can be called before Start.
        if (sounds == null)
        {
            SetAudiosCompanion();
        }
        if (speakCompanion == null)
        {
            speakCompanion = GetComponent<Speak>();
        }        
        sequenceVoice = new VoiceSeq(GetAudioClipCongratulations("companion_you_did"));
        speakCompanion.PlayVoiceSeq(sequenceVoice, false);
    }

    IEnumerator GoToBackLookMirror()
    {
        yield return new WaitForSeconds(3.5f);
        MoveCompanionViewToMirror(GameObject.Find("Mirror(Clone)"));
    }

    void MoveCompanionViewToCamera(GameObject obj)
    {
        look.target = obj;
        eyes.SetEyesTarget(obj);
    }

    void MoveCompanionViewToMirror(GameObject obj)
    {
        look.target = obj;
        // The eyes aim at the mirror's first child while the body aims at the mirror itself.
        eyes.SetEyesTarget(look.target.transform.GetChild(0).gameObject);
    }

    #region Audios
    private void SetAudiosCompanion()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        // Only sounds[0] is given a mixer group here.
        SetAudioMixer(sounds[0], "Experience", "Character");
    }

    #endregion

}
