/*
 * Plays random chord clips when the guitar is clicked, stopping the previous chord first, and
 * follows its Animator's inside and outside states. The Animator is on the parent and the
 * SoundsHandler on the grandparent. Start sets up eight sources (0 to 6 for chords, 7 for the
 * playing clip), sets the relationship node to GUITAR_AR and plays source 7 after one second.
 * SetColor is the override that MagicCrayons calls to tint the guitar.
 */
using UnityEngine;


using TMPro;

public class Guitar : Experience
{
    int guitarInside = Animator.StringToHash("Guitar State.guitar_inside");
    int guitarOutside = Animator.StringToHash("Guitar State.guitar_outside");
    bool guitarInInside = true;
    bool guitarInOutside = true;

    int chord;
    int previousChord = -1;
    bool firstTime = true;

    public override void SetColor(Color c)
    {
        Renderer renderer = gameObject.GetComponent<Renderer>();
        // Requires the renderer to have at least three materials; all three get the same color.
        renderer.materials[0].color = c;
        renderer.materials[1].color = c;
        renderer.materials[2].color = c;
    }

    void Start()
    {
        anim = transform.parent.GetComponent<Animator>();
        soundsHandler = transform.parent.transform.parent.GetComponent<SoundsHandler>();

        SetAudioGuitar();

        this.nodeExp = RalraRa.Relationship.GetNodeBySlug("GUITAR_AR");

        sounds[7].PlayDelayed(1.0f);
    }

    void Update()
    {
        // Update does nothing until the parent's Animator has been found.
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (firstTime)
            {
                // chord is still 0 on the first frame, so the A chord always plays once at start.
                sounds[chord].Play();
                firstTime = false;
            }

            if (stateInfo.fullPathHash == guitarInside && guitarInInside)
            {
                guitarInInside = false;
                guitarInOutside = true;
            }
            else if (stateInfo.fullPathHash == guitarOutside && guitarInOutside)
            {
                guitarInInside = true;
                guitarInOutside = false;
            }

        }
    }

    void OnMouseDown()
    {
        // The exclusive upper bound gives 0 to 5, that is a_chord through f_chord.
        chord = Random.Range(0, 6);
        // -1 means no chord has been clicked yet, so there is nothing to stop.
        if (previousChord == -1)
        {
            sounds[chord].Play();
        }
        else
        {
            // Stops the previous chord if it is still ringing, so one clicked chord sounds at a
            // time; if the same index is drawn again, the clip restarts.
            if (sounds[previousChord].isPlaying)
            {
                sounds[previousChord].Stop();
            }
            sounds[chord].Play();
        }

        previousChord = chord;

    }

    void SetAudioGuitar()
    {
        this.AddAudioSources(gameObject, 8);
        sounds = gameObject.GetComponents<AudioSource>();

        sounds[0].clip = soundsHandler.GetSound("a_chord");
        sounds[1].clip = soundsHandler.GetSound("b_chord");
        sounds[2].clip = soundsHandler.GetSound("c_chord");
        sounds[3].clip = soundsHandler.GetSound("d_chord");
        sounds[4].clip = soundsHandler.GetSound("e_chord");
        sounds[5].clip = soundsHandler.GetSound("f_chord");
        sounds[6].clip = soundsHandler.GetSound("g_chord");
        // Source 7 is not a chord; Start plays it as the delayed intro.
        sounds[7].clip = soundsHandler.GetSound("guitar_playing");

        this.SetAudioMixers(sounds, "Experience", "Character");
        MusicNotes.addMusicNotes(this.gameObject, this.sounds, new Vector3(0.0f, -0.95f, 1.0f), new Vector3(0.0f, 0.0f, 0.0f));
    }
}
