/*
 * Handles a single crayon. When clicked at rest, it glows in its color, cancels the previously
 * selected crayon, registers itself on the parent MagicCrayons, rises by maxElevation, waits
 * stayTime seconds and sinks back. Every click also speaks the color's name in the current
 * language. Update runs the motion as a small state machine over goUp, goDown and cancel. hu
 * tracks the height risen so the descent undoes exactly that distance.
 */
using UnityEngine;


using TMPro;

public class MagicCrayon : Experience
{
    MagicCrayons crayons;
    public Color color;
    public GameObject glow;
    public GameObject explosion;

    public float maxElevation = 1.0f;
    public float elevationVel = 1.0f;
    /// <summary>
    /// t counts this wait down once the crayon reaches the top.
    /// </summary>
    float stayTime = 7.0f;
    float hu;
    float t;

    bool goUp;
    bool goDown;
    bool cancel;

    /// <summary>
    /// Index 0 is English and index 1 is Spanish; index 2 is the alternate Spanish purple clip used
    /// in MXCX mode.
    /// </summary>
    public AudioClip[] clipsNamesColors;//0-english 1-spain

    void Start()
    {
        this.crayons = transform.parent.gameObject.GetComponent<MagicCrayons>();
        SetAudioColor();
    }

    void Update()
    {
        if (goUp) {            
            // For example, with elevationVel 1 and maxElevation 1 the rise takes about one second;
            // hu can overshoot by one frame's step.
            if (hu < maxElevation && !cancel)
            {
                hu += Time.deltaTime * elevationVel;
                transform.localPosition += new Vector3(0f,Time.deltaTime * elevationVel, 0f);
            }
            else
            {
                // A cancel during the rise also lands here, but the wait check below then skips
                // straight to descending.
                t = this.stayTime;
                goUp = false;
                goDown = true;
            }
        }

        if (goDown)
        {
            if (t > 0f && !cancel) {
                t -= Time.deltaTime;                                
                // Returning here holds the crayon at the top until t runs out or a cancel arrives.
                return;
            }

            if (hu > 0f) {
                hu -= Time.deltaTime * elevationVel;
                transform.localPosition -= new Vector3(0f, Time.deltaTime * elevationVel, 0f);
            } else
            {
                // At hu <= 0 the motion ends; only an uncancelled crayon resets its glow to
                // translucent white and replays the shared intro clip.
                goDown = false;

                if(!cancel)
                {
                    glow.GetComponent<ParticleSystem>().startColor = new Color(1f, 1f, 1f, 0.6f);

                    if (!MagicCrayons.soundAux.isPlaying)
                        MagicCrayons.soundAux.Play();
                }


            }
        }
    }

    void OnMouseDown()
    {
        // Selection and movement start only from rest; a click while moving still speaks the color
        // below.
        if (!goUp && !goDown)
        {
            // Iluminar particulas
            color.a = 0.6f;
            glow.GetComponent<ParticleSystem>().startColor = color;
            explosion.GetComponent<ParticleSystem>().startColor = color;
            explosion.GetComponent<ParticleSystem>().Play();

            cancel = false;

            // Cancel last crayon and set as new selected
            if (crayons.lastCrayonSelected != null && !MagicCrayons.nameLastCrayon.Equals(gameObject.name))
                crayons.lastCrayonSelected.Cancel();

            crayons.ChangeCrayon(this);
            MagicCrayons.nameLastCrayon = gameObject.name;

            // Subida
            goUp = true;

            crayons.sounds[1].Play();
        }

        PlaySoundCrayon();
    }
    
    public void Cancel()
    {
        cancel = true;
    }

    public void PlaySoundCrayon()
    {
        string lang = WelveLorInfo.GetLanguage();

        // In Spanish under MXCX, Purple uses clip 2 and Pink loads a clip from Resources. Any
        // language other than ES or EN keeps and replays the current clip.
        if (lang.Equals("ES"))
        {
            if (DataController.instance.IsMXCX() && this.clipsNamesColors[1].name.Contains("Purple"))
            {
                sounds[0].clip = this.clipsNamesColors[2];
            }
            else if (DataController.instance.IsMXCX() && this.clipsNamesColors[1].name.Contains("Pink"))
            {
                sounds[0].clip = (AudioClip)Resources.Load("Sounds/ES/Teacher/Sight Words/pink_mx");
            }
            else
            {
                sounds[0].clip = this.clipsNamesColors[1];
            }
            
        }else if (lang.Equals("EN"))
            sounds[0].clip = this.clipsNamesColors[0];

        sounds[0].Play();
    }

    void SetAudioColor()
    {
        this.AddAudioSources(gameObject, 1);     
        sounds = gameObject.GetComponents<AudioSource>();

        // This single source is routed to the Voice group rather than Character.
        SetAudioMixer(sounds[0], "Experience", "Voice");
    }
}
