/*
 * Runs a room level in day or night form. Start resolves asset paths through VFS, instantiates the
 * room for the current mode, and picks the day and night object sets from it. It then shows the
 * night set. QuestionAnswered turns off the chosen object. At night the character then sleeps. In
 * daytime a white flash hides a swap to the day set. In both cases the next level is requested.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Level4d : CLevel
{
    public delegate void Callback();

    public GameObject[]   objects_day;
    public GameObject[]   objects_night;
    public GameObject     companionSleep, companionNormal;
    public WelvelorCharacter cha;
    public Image          flash_img;
    public float          flash_time = 1f;
    public float          wait_time = 2f;
    public Turnoffable    obt;
    public string         obtName = "Lamp";
    public AudioSource    clockSwitch;
    public bool           night;
    public AudioManager   companionVoices;
    public LevelManager   levelManager;
    public string         roomId = "";
    public bool           skyNight;
    
    VFS vfs;

    void init()
    {
        // why is always false, so the day set is hidden and the night set shown at start, whatever
        // night is.
        const bool why = false;
        foreach (var g in objects_day)
            g.SetActive(why);
        foreach (var g in objects_night)
            g.SetActive(!why);
    }

    /// <summary>
    /// Shows the day set when night is false and the night set when it is true.
    /// </summary>
    void change()
    {
        foreach (var g in objects_day)
            g.SetActive(!night);
        foreach (var g in objects_night)
            g.SetActive(night);
    }

    /// <summary>
    /// Fades flash_img's alpha from a to b over flash_time seconds, one step per frame, and then
    /// runs the callback. With flash_time 1, a 0 and b 1, the alpha is 0.25 a quarter second in.
    /// </summary>
    System.Collections.IEnumerator Flash(Callback c, float a, float b)
    {
        for (float time = 0; time < flash_time; time += Time.deltaTime)
        {
            float f = time / flash_time;
            flash_img.color = new Color(1, 1, 1, a * (1 - f) + b * f);
            yield return null;
        }
        if(c != null)   
            c();
    }

    void flashIn(Callback cb)
    {
        StartCoroutine(Flash(cb, 0, 1));
    }
    void flashOut(Callback cb)
    {
        StartCoroutine(Flash(cb, 1, 0));
    }

    void Start()
    {
        vfs = new VFS();
        // With an asset bundle manager, VFS looks in the language folder first and then the root.
        // Otherwise it uses local asset folders, including a language-specific one.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            vfs.AddLocation("/"+ DataController.lang.ToString().ToUpper() +"/");
            vfs.AddLocation("/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/INTER_LIN_1_Magic_Words/");
            vfs.AddLocation("AssetBundle/Challenges/INTER_LIN_1_Magic_Words/"+ DataController.lang.ToString().ToUpper() +"/");
        }
        
        // Only one room, day or night, is loaded. Its sky backgrounds follow skyNight separately.
        var obj = Instantiate(vfs.Get<GameObject>("CompanionRoom/challenge_interpersonal_room_"+ (night ? "night" : "day"), true));
        SceneUtils.GetObject(obj.transform, "BG_Day").gameObject.SetActive(skyNight != true);
        SceneUtils.GetObject(obj.transform, "BG_Night").gameObject.SetActive(skyNight);

        // These replace whatever the inspector held, using the mattress covers inside the new room
        // and the companion objects.
        objects_day = new GameObject[]
        {
            SceneUtils.GetObject(obj.transform, "bed_mattress_cover_normal").gameObject,
            companionNormal
        };
        objects_night = new GameObject[]
        {
            SceneUtils.GetObject(obj.transform, "bed_mattress_cover_sleeping").gameObject,
            companionSleep
        };

        // An empty obtName keeps the inspector's obt. If no child is found, obt becomes null and
        // QuestionAnswered skips the switch-off.
        if (obtName != "")
            obt = SceneUtils.GetObject(obj.transform, obtName)?.GetComponent<Turnoffable>();

        StartCoroutine( ChallengeController.instance.DisplayBarInStart(3f) );
        
        init();

        var s = new ESequence();
        s.On(3f, delegate 
        {
            companionVoices.PlayAudio(SoundCompanions.T4_t2_c1);
        });
        PlaySequence(s);
    }

    public void QuestionAnswered()
    {
        if (obt != null)
        {
            obt.TurnOff();
            clockSwitch.Play();
            Debug.Log("turned off");
        }

        if (night)
        {
            ESequence sa;
            sa = new ESequence();
            sa.On(1.4f, delegate
            {
                companionVoices.PlayAudio(SoundCompanions.T4_t2_r1);
                cha.Slept();
            });
            PlaySequence(sa);

            levelManager.LoadNextLevel();
        }
        else
        {
            ESequence sd;
            sd = new ESequence();
            sd.On(wait_time, delegate
            {
                // The set swap happens while the screen is fully white, and the voice line plays
                // only after the fade out.
                flashIn(delegate
                {
                    change();

                    flashOut(delegate
                    {
                        companionVoices.PlayAudio(SoundCompanions.T4_t2_r0);
                    });
                });
            });
            PlaySequence(sd);

            levelManager.LoadNextLevel();
        }
    }
}
