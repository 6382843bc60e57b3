using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

/// <summary>
/// Tutorial screen: shows three illustrated steps spaced over the spoken audio, then loads the
/// challenge when the audio time has elapsed or the exit is pressed.
/// </summary>
public class ChallengeExplanation : Challenge
{
    [Header("UI TEXT")]
    public Text textBalloon;                    // the text assigned for ballons activity tutorial
    public Text textXylo;                       // the text assigned for xylophone activity tutorial
    public List<string> wordsExp = null;        // words that are part of tutorial in xylophone
    public Image imageStep;

    //cuantos pasos tiene nuestra animación de tutorial
    public static float NUM_STEPS = 3;

    public static float TIME_FADE = .3f;

    //tiempo de duración de la animacion de tutorial
    public static float timeAudio = 0F;

    public static float countdown = 0f;

    //tiempo entre cada paso de la explicación
    public static float interval = 0F;
    public bool finish;

    //variables que mantienen el estado interno de esta clase
    public bool timing;
    public string img;

    public double timeStep2 = 0;
    public double timeStep3 = 0;

    public bool inStep2 = false;
    public bool inStep3 = false;

    //elementos que referencian a objetos de la escena
    public Camera camera3DCompanion;
    public GameObject companion3D;
    public GameObject character;
    public RectTransform rectCanvas;
    public RectTransform contButtonExit;

    //Variables que dan inicio o paran las animaciones
    bool go = false;


    VFS vfs;
    AudioClip audioTutorial;
    AudioClip audioClipHello = null;        // used in JCS case

    bool xylo = false;
    bool balloon = false;


    void Start()
    {
        textXylo.gameObject.SetActive(false);
        textBalloon.gameObject.SetActive(false);

        vfs = new VFS();
        vfs.useAB = true;
        // Locations are searched in the order added, from most specific to most general.
        vfs.AddLocation("/" + DataController.lang + "/tutorial/");    // first, try the language of this app
        vfs.AddLocation("/" + DataController.lang + "/");             // then, try the word of a language
        vfs.AddLocation("/tutorial/");                                // then, try the default content of tutorial
        vfs.AddLocation("/");                                         // then, something else

        if (ChallengeController.instance.needCaseBalloon)
            PrepareCaseBalloons();

        if(ChallengeController.instance.needCaseXylo)
            PrepareCaseXylophone();

        PrepareExplanation(ChallengeController.instance.finalNameImg, ChallengeController.instance.finalNameAudio);
        if (DataController.instance.iPhoneX)
        {
            //establece el margen bueno para el botón de exit
            float newMargin = (rectCanvas.rect.height * 1.2f) / 100;
            contButtonExit.localPosition = new Vector2(contButtonExit.localPosition.x - newMargin, contButtonExit.localPosition.y - newMargin);
        }
    }

    /// <summary>
    /// Process every update step when explanations activity go.
    /// </summary>
    void Update()
    {
        if (go)
            ProcessSteps();
    }

    public void PrepareCaseBalloons()
    {
        textBalloon.gameObject.SetActive(true);
        textXylo.gameObject.SetActive(false);
    }

    public void PrepareCaseXylophone()
    {
        textBalloon.gameObject.SetActive(false);
        textXylo.gameObject.SetActive(true);

        wordsExp = new List<string>();

        if (!String.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", StringComparison.OrdinalIgnoreCase))
        {
            wordsExp.Add("RE");
            wordsExp.Add("FA");
        }
        else
        {
            wordsExp.Add("D");
            wordsExp.Add("F");
        }
    }


    IEnumerator PlayAudioComposed()
    {
        SetTimerSteps();
        SetCompanion();
        go = true;

        // Only reached in the JCS branch, where audioClipHello is loaded before this coroutine
        // starts.
        companionVoice = new VoiceSeq(audioClipHello);
        if (companionVoice != null)
        {
            speaker = companion3D.GetComponent<Speak>();
            speaker.PlayVoiceSeq(companionVoice);
        }

        // Waits for the greeting to finish before queueing the tutorial voice.
        yield return new WaitForSeconds(audioClipHello.length);

        if (audioTutorial != null)
        {
            companionVoice = new VoiceSeq(audioTutorial);
            speaker.PlayVoiceSeq(companionVoice);

            yield return new WaitForSeconds(audioTutorial.length);
        }
    }

    /// <summary>
    /// Méthod for see if some CX activity is if this List.
    /// </summary>
    /// <returns></returns>
    public bool SomeCXActivitiesInPleIQ()
    {
        string currentActivity = ChallengeController.instance.currentAccessInfo.slugActivity;

        //Cows House
        if ("LIN_MAT_Count_Syllables_Filling_1" == currentActivity)
            return true;

        // Who is Who
        if ("LIN_KIN_Vocal_Initial_1" == currentActivity)
            return true;

        //Rainbow
        if ("LIN_VIS_Vowel_Sequence_Cards_2" == currentActivity)
            return true;

        // Dynamic image
        if ("LIN_VIS_Memorice_Initial_Syllable_1" == currentActivity)
            return true;

        return false;
    }

    public void PrepareExplanation(string nameImg, string nameAudio)
    {
        Debug.Log("<challenge><tutorial> = PrepareExplanation() - nameImg: [" + nameImg + "] nameAudio: [" + nameAudio + "]");
        this.img = nameImg;

        audioTutorial = vfs.Get<AudioClip>(nameAudio);

        // These activities play a greeting before the tutorial, so the step timing covers both
        // clips.
        if (DataController.instance.IsJCS_FromCurrentActivity() || SomeCXActivitiesInPleIQ())
        {
            Debug.LogWarning("<challenge><tutorial> - The challenge is JCS.");
            audioClipHello = Resources.Load("Sounds/Challenges/Explanation/" + DataController.lang + "/hello_i_need_your_help") as AudioClip;
            // Example: a 2 s greeting plus a 4 s tutorial gives 2 + 4 + 0.9 = 6.9 s, and an
            // interval of 2.3 s per step.
            timeAudio = audioClipHello.length + (audioTutorial != null ? audioTutorial.length : 0f) + (3 * TIME_FADE);

            interval = timeAudio / NUM_STEPS;

            StartCoroutine(PlayAudioComposed());
        }
        else
        {
            if (audioTutorial != null)
            {
                companionVoice = new VoiceSeq(audioTutorial);

                timeAudio = companionVoice.clip.length + (3 * TIME_FADE);
                interval = timeAudio / NUM_STEPS;
            }
            else
            {
                // error when playing, tuton time default
                Debug.LogWarning("<challenge><tutorial> - The challenge not have tutorial audio.");

                // Without audio, each step lasts 3 s; the challenge still begins after timeAudio.
                timeAudio = 3.0f;
                interval = 3.0f;
            }
            SetTimerSteps();
            SetCompanion();

            go = true;
        }
    }

    /// <summary>
    /// Process all steps of initial toture progress.
    /// </summary>
    public void ProcessSteps()
    {
        if (timing)
        {
            // countdown starts at exactly 0, so this branch runs only on the first frame after
            // SetTimerSteps.
            if (countdown == 0)
            {
                if (ChallengeController.instance.currentAccessInfo.slugActivity == "MUS_LIN_1_Xylophone")
                    ProcessWordsXyloCase(wordsExp[0]);
                else
                    ProcessWordsBalloonCase();

                StartCoroutine(SetStep(img + "_01", 1));
            }
            else if (countdown >= timeStep2 && !inStep2)
            {
                inStep2 = true;
                StartCoroutine(SetStep(img + "_02", 2));
            }
            else if (countdown >= timeStep3 && !inStep3)
            {
                inStep3 = true;
                // Stops timing after the last step so no step restarts.
                timing = false;

                if (ChallengeController.instance.currentAccessInfo.slugActivity == "MUS_LIN_1_Xylophone")
                    ProcessWordsXyloCase(wordsExp[1]);

                StartCoroutine(SetStep(img + "_03", 3));
            }

            countdown += Time.deltaTime;
        }
    }

    private void ProcessWordsXyloCase(string w)
    {
        textXylo.text = w;
        xylo = true;
        balloon = false;
    }

    private void ProcessWordsBalloonCase()
    {
        xylo = false;
        balloon = true;
    }

    /// <summary>
    /// Ends the explanation and loads the challenge scene.
    /// </summary>
    public void FinishExplanation()
    {
        // Marks the screen as finished so BeginChallenge does not load the scene a second time.
        finish = true;
        ChallengeController.instance.LoadChallengeScene(false);
    }
    
    public IEnumerator BeginChallenge()
    {
        yield return new WaitForSeconds(timeAudio);

        if (!finish)
        {
            ChallengeController.instance.LoadChallengeScene(false);
        }
    }

    /// <summary>
    /// Configuración para inicializar los campos de temporalización
    /// </summary>
    public void SetTimerSteps()
    {
        timing = true;

        countdown = 0;
        
        //Marcando los tiempos a los cuales deben de ocurrir los steps de tutorial
        timeStep2 = interval + TIME_FADE;
        timeStep3 = (interval * 2) + TIME_FADE;
    }

    /// <summary>
    /// Get Gameobject, model 3d, and set scale(width, height, deepth), position(x, y, z) and 
    /// rotation(x, y, z) for custom scene.
    /// </summary>
    /// <param name="need">stay true</param>
    public void SetCompanion(bool need = true)
    {
        //Obtenemos las referencias básicas para el tutorial
        camera3DCompanion = GameObject.Find("CameraChallenge3D").gameObject.GetComponent<Camera>();
        character = camera3DCompanion.transform.Find("Character").gameObject;
        companion3D = character.transform.GetChild(0).gameObject;

        //Preparando el companion para este challenge
        float escale = camera3DCompanion.rect.width * 2.5f;
        SetScale(character, escale, escale, escale);
        SetPosition(character, 0f, -4.1f, 7f);
        SetRotation(character, 8f, 0f, 0f);

        if (need && companionVoice != null)
        {
            speaker = companion3D.GetComponent<Speak>();

            speaker.PlayVoiceSeq(companionVoice);
        }

        // Starts the timer that loads the challenge after timeAudio unless it was already
        // finished.
        StartCoroutine(BeginChallenge());
    }

    public IEnumerator SetStep(string pathSprite, int step)
    {
        Debug.Log("<tutorial> - SetStep() sprite: [" + pathSprite + "]");

        imageStep.sprite = vfs.Get<Sprite>(pathSprite);

        // Step 1 gets no fade-in, so its image appears at whatever alpha it already has.
        if (step > 1)
        {
            imageStep.CrossFadeAlpha(1.0f, TIME_FADE, false);

            if (balloon)
            {
                textBalloon.CrossFadeAlpha(1.0f, TIME_FADE, false);
            }
            else if (xylo)
            {
                textXylo.CrossFadeAlpha(1.0f, TIME_FADE, false);
            }
        }

        // Holds the step for interval minus one fade, then fades it out; step 3 stays on screen.
        yield return new WaitForSeconds(interval - TIME_FADE);

        if (step != 3)
        {
            imageStep.CrossFadeAlpha(0.0f, TIME_FADE, false);

            if (balloon)
            {
                textBalloon.CrossFadeAlpha(0.0f, TIME_FADE, false);
            }
            else if (xylo)
            {
                textXylo.CrossFadeAlpha(0.0f, TIME_FADE, false);
            }
        }
    }
}
