/*
 * Drives a blackboard sound activity: buttons each carrying a word key load their assets, and
 * pressing one shows the word on a blackboard text mesh in a form set by activityMode and plays
 * its audio. Start queues asset bundles behind a loader and, on success, builds a sound lookup,
 * plays an instruction clip and initialises every button with a SylWord. Blackboard_Button calls
 * OnBlackboardButtonPress, which sets wordInProgress so further presses are ignored until
 * PlayWordSound finishes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(SyllableController))]
public class LIN_VIS_Blackboard_Sound_1 : Experience
{
    public enum AMODE { Circles, OnlyVocals, OnlySyllables, Word };
    public static LIN_VIS_Blackboard_Sound_1 instance;

    /// <summary>
    /// Set on a press and cleared only at the end of PlayWordSound; Blackboard_Button checks it
    /// before reacting.
    /// </summary>
    public bool wordInProgress = false;

    [Header("Activity Modes")]
    public AMODE activityMode;

    [Header("Play Buttons")]
    public Blackboard_Button[] buttons; //determina el texto que muestra
    List<Blackboard_Button> buttonList = new List<Blackboard_Button>();
    public Texture buttonIconImage;
    public Texture buttonBackgroundImage;
    public Color32 buttonBackgroundColor;
    public Color32 buttonBorderColor;
    SyllableController m_syllableController;
    AudioSource m_audioSource;

    [Header("Design")]
    public float buttonScale = 1;

    [Header("Text in Blackboard")]
    public Transform bbContainer;
    public TextMesh bbText;

    /// <summary>
    /// Circles mode shows five of these and fills one per syllable.
    /// </summary>
    readonly string circleEmpty = "○";
    readonly string circleFill = "●";

    VFS soundsVfs;

    [HideInInspector]
    public VisualLoaderExperience visualLoader;

    #region Functions List	
    void Awake()
    {
        instance = this;

        m_syllableController                = GetComponent<SyllableController>();
        m_audioSource                       = GetComponent<AudioSource>();
    }

    IEnumerator Start()
    {
        // Negative x mirrors the text; PlayWordSound later rescales it by word length.
        bbContainer.localScale = new Vector3(-0.2f, 0.2f, 1);
        bbContainer.parent.gameObject.SetActive(false);
        AsyncAssetLoader async = this.gameObject.GetComponent<AsyncAssetLoader>();

        if ( !async )
        {
            async       = this.gameObject.AddComponent<AsyncAssetLoader>();
        }

        async.assetBundlesToLoad.Add("sounds/teacher/syllables/*");
        async.assetBundlesToLoad.Add("ar/blackboard/*");

        // One name bundle per button key, read after each button's Awake has applied its regional
        // key.
        foreach (var button in this.buttons )
        {
            async.assetBundlesToLoad.Add("obj/names/*/" + button.i18);
        }

        ShowLoader();
        yield return async.LoadAssets();
        HideLoader();

        // On failure the board and buttons stay hidden; RetryStart reruns this whole coroutine.
        if ( async.Error )    //error
        {
            ShowErrorMessage();
            yield break;
        }
        
        yield return new WaitForSeconds(0.5f);
        
        soundsVfs = new VFS();

        if ( ABManager.GetInstance() != null )
        {
            soundsVfs.useAB         = true;
            soundsVfs.assetLoader   = async;

            soundsVfs.AddLocation( "/" + DataController.lang.ToString().ToUpper() + "/Sounds/" );
            soundsVfs.AddLocation( "/" + DataController.lang.ToString().ToUpper() + "/" );

            soundsVfs.AddLocation( "AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/" );
            soundsVfs.AddLocation( "AssetBundle/Blackboard/" + DataController.lang.ToString().ToUpper() + "/Sounds/" );
        }
        else
        {
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/"         + DataController.lang.ToString().ToUpper()  + "/");
            soundsVfs.AddLocation("AssetBundle/Blackboard/"             + DataController.lang.ToString().ToUpper()  + "/Sounds/");
        }
        

        m_audioSource.clip = soundsVfs.Get<AudioClip>( "companion_touch_buttons_hear_name_objects_animals" );

        if ( m_audioSource.clip != null )
        {
            m_audioSource.Play();
        }

        // SylWord is built from the key alone; PlayWordSound uses its word, id and syllables.
        foreach (var bc in buttons)
        {
            SylWord word = new SylWord ( 0,  bc.i18, true );
            bc.Init( word, buttonIconImage, buttonBackgroundImage, buttonBackgroundColor, buttonBorderColor, buttonScale );
        }

        bbContainer.parent.gameObject.SetActive(true);
        ShowButtons(true);
    }

    void ShowErrorMessage()
    {
        Debug.LogError("<error> - ShowErrorMessage()");
        visualLoader.vlh.SetError();
        bbContainer.parent.gameObject.SetActive(false);
        ShowButtons(false);

        if (WelveLorInfo.CheckInternetFast())
        {
            UIViewsController.instance.PlayNeedInternet();
        }
    }

    void ShowLoader()
    {
        visualLoader.vlh.SetLoading();
    }

    void HideLoader()
    {
        Debug.Log("<loader> - HideLoader()");
        visualLoader.vlh.SetHide();
    }

    /// <summary>
    /// Restarts Start from the top, reusing the AsyncAssetLoader already on this object.
    /// </summary>
    public void RetryStart()
    {
        StartCoroutine(Start());
    }

    void ShowButtons(bool s)
    {
        foreach (var bc in buttons)
        {
            bc.gameObject.SetActive(s);
        }
    }
    #endregion


    public void OnBlackboardButtonPress(SylWord word)
    {
        wordInProgress = true;
        StartCoroutine(PlayWordSound(word));
    }

    IEnumerator PlayWordSound(SylWord word)
    {
        bool playWholeWordAudio = true;

        // count sets the text scale: one unit per character, or 5 in Circles mode.
        int count = word.word.ToCharArray().Length;

        bbText.text = "";

        if ( activityMode == AMODE.Circles )
        {
            for (int i = 0; i < 5; i++)
            {
                bbText.text += circleEmpty;
            }

            count = 5;
        }
        else if ( activityMode == AMODE.OnlyVocals )
        {
            // Every non-vowel becomes an underscore, then the text is uppercased; the loop adds a
            // space after an underscore only when the next one is also an underscore, so libro
            // gives _I_ _O.
            char[] cs = new Regex("[^aeiouáéíóú]").Replace(word.word, "_").ToUpper().ToCharArray();
            string syl = "";

            for (int i = 0; i < cs.Length; i++)
            {
                bool exit = false;

                if (cs[i]=='_')
                {
                    if (i < cs.Length - 1)
                    {
                        if ( cs[i + 1] == '_' )
                        {
                            syl += cs[i] + " ";
                            exit = true;
                        }
                    }                  
                }

                if (!exit)
                {
                    syl += cs[i];
                }
            }

            // Two ids get fixed vowel strings in place of the computed one.
            if (word.id == "cooking_pot")
            {
                syl = "O_A";
            }else if (word.id == "ring")
            {
                syl = "A_I_O";
            }

            bbText.text = syl;
        }
        else if ( activityMode == AMODE.OnlySyllables )
        {
            bbText.text = word.word;
            playWholeWordAudio = false;
        }
        else if ( activityMode == AMODE.Word )
        {
            bbText.text = word.word;
            playWholeWordAudio = true;
        }

        // For a 5-character word the scale is 0.14, mirrored in x; longer words shrink the text
        // proportionally.
        bbContainer.localScale = new Vector3(-0.7f / count, 0.7f / count, 1);

        if ( playWholeWordAudio )
        {
                // The teacher clip is tried first, then the local lookup by id; with neither there
                // is no wait and the syllables follow at once.
                AudioClip ac = GetAudioClipTeacherExperience(word.id);

                if ( ac == null )
                {
                    ac = soundsVfs.Get<AudioClip>(word.id);
                }

                if ( ac != null )
                {
                    m_audioSource.clip = ac;
                    m_audioSource.Play();

                    yield return new WaitForSeconds(m_audioSource.clip.length + 0.5f);
                }
        }

        // Syllable pass for every mode but Word: each syllable's clip is played, and only Circles
        // mode writes the filled circles.
        if (activityMode != AMODE.Word)
        {
            int x = 0;
            bool first = true;

            foreach (var syl in word.syllables)
            {
                string txt = "";
                float wait = 0;

                AudioClip ac = GetAudioClipTeacherSyllable(soundsVfs,  syl, first, word);
                first = false;

                if (ac != null)
                {
                        m_audioSource.clip= ac;
                        m_audioSource.Play();

                        wait = m_audioSource.clip.length;
                }

                // Fills x + 1 of five circles, so after the second syllable the text is ●●○○○;
                // past five syllables all five stay filled.
                for (int xx = 0; xx < 5; xx++)
                {
                    if (xx <= x)
                    {
                        txt += circleFill;
                    }
                    else
                    {
                        txt += circleEmpty;
                    }
                }

                if (activityMode == AMODE.Circles)
                {
                    bbText.text = txt;
                }

                x++;

                // A syllable with no clip still waits 0.5 s.
                yield return new WaitForSeconds(wait + 0.5f);
            }
        }

        wordInProgress = false;
    }
}
