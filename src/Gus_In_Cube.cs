/*
 * Voices the Gus companion by loading clips from Resources, playing them on Companion_Gus's audio
 * source, and starting its talk animation. Awake caches Companion_Gus so that Start can show its
 * shadow, and a CharacterLook turns Gus toward the AR camera. Taps speak only when gusQUADAVIK is
 * set.
 */
using UnityEngine;

public class Gus_In_Cube : MonoBehaviour
{
    CharacterLook look;
    public Companion_Gus comp;
    [HideInInspector]
    public bool gusQUADAVIK = false;
    /// <summary>
    /// Counter that alternates between 0 and 1, so successive taps alternate between the two clips.
    /// </summary>
    int nt = 0;
    int bookNumber = 0;

    public void PlayFromAAL()
    {

        Debug.Log("<audio> PlayFromAAL()");

        AudioClip a;

        if (nt == 0)
        {
            a = Resources.Load<AudioClip>("Sounds/CX/QUADAVIK/gus_iam_gus");
        }
        else
        {
            a = Resources.Load<AudioClip>("Sounds/CX/QUADAVIK/gus_see_you");
        }

        // The counter goes 0 to 1 and then 2, where it is reset to 0. For example, three taps play
        // iam, see_you, iam.
        nt++;

        if (nt == 2)
        {
            nt = 0;
        }

        // A missing clip is only logged, and the counter has already advanced.
        if (a != null)
            PlayAudio(a, 0.0F);
        else
            Debug.Log("<audio> Not found");
    }

    public void OnMouseDown()
    {
        if (gusQUADAVIK)
        {
            PlayFromAAL();
        }
    }

    void Awake()
    {
        comp = GetComponent<Companion_Gus>();
    }

    // Use this for initialization
    void Start()
    {
        comp.shadow.SetActive(true);
        AddGusLook();
    }

    void AddGusLook()
    {
        look = gameObject.AddComponent<CharacterLook>();
        look.target = GameObject.Find("ARCamera");
        look.vec = new Vector3(0, 0, -1);
        look.delay = 0.5f;
        look.velocity = 0.5f;
    }

    /// <summary>
    /// The path is built from n, so n = 3 loads "Sounds/CX/Covers/JCS3/gus_intro_cover_jcs3". If no
    /// clip is found, whatever is currently playing is left untouched.
    /// </summary>
    public void PlayAudioIntro(int n)
    {

        if (bookNumber != n)
        {
            bookNumber = n;
        }

        AudioClip ac = Resources.Load<AudioClip>("Sounds/CX/Covers/JCS" + n + "/gus_intro_cover_jcs" + n);

        if (ac != null)
        {
            comp.audioGus.clip = ac;
            comp.audioGus.Play();
            comp.AnimateTalk(comp.audioGus.clip);
        }
    }

    /// <summary>
    /// s is a delay in seconds passed to PlayDelayed. AnimateTalk is called at once, even when
    /// playback is delayed.
    /// </summary>
    public void PlayAudioFinal(int n, float s = 0)
    {
        if (bookNumber != n)
        {
            bookNumber = n;
        }

        AudioClip ac = Resources.Load<AudioClip>("Sounds/CX/Covers/JCS" + n + "/gus_final_cover_jcs" + n);

        if (ac != null)
        {
            comp.audioGus.clip = ac;
            comp.audioGus.PlayDelayed(s);
            comp.AnimateTalk(comp.audioGus.clip);
        }
    }


    /// <summary>
    /// A delay of zero or less plays immediately; a positive delay schedules playback through
    /// PlayDelayed.
    /// </summary>
    public void PlayAudio(AudioClip clip, float s = 0)
    {
        comp.audioGus.clip = clip;
        if (s > 0) comp.audioGus.PlayDelayed(s);
        else comp.audioGus.Play();
        comp.AnimateTalk(comp.audioGus.clip);
    }


}
