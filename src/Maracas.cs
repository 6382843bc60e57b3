/*
 * Starts the maracas shaking on a click made while idle, and plays the shaking sound once each
 * time the animator enters its moving state. Start also adds one audio source and passes it to
 * MusicNotes.
 */
using UnityEngine;

public class Maracas : Experience {
    private int maraIdle = Animator.StringToHash("Maracas State.new_state");
    private int maraMoving = Animator.StringToHash("Maracas State.maraca_moving");

    /// <summary>
    /// Each branch in Update re-arms the other one: idle sets maraInMoving, and moving plays the
    /// sound and sets maraInIdle.
    /// </summary>
    private bool maraInIdle = true;
    private bool maraInMoving = true;

    void Start () {
        anim = transform.GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
	
	void Update () {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (anim != null)
        {
            if (stateInfo.fullPathHash == maraIdle && maraInIdle)
            {
                maraInIdle = false;
                maraInMoving = true;
            }
            else if (stateInfo.fullPathHash == maraMoving && maraInMoving)
            {
                // Plays once per entry into moving, because maraInMoving is cleared here and set
                // again only by the idle branch.
                Play("maracas_playing");
                maraInIdle = true;
                maraInMoving = false;
            }
        }
    }

    void OnMouseDown()
    {
        // Only an idle maraca responds; the id 0 and go trigger start the moving transition.
        if (stateInfo.fullPathHash == maraIdle) {
            maraInIdle = false;
            anim.SetInteger("id", 0);
            anim.SetTrigger("go");
        }
    }

    private void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
        // Runs after the mixers are assigned, and receives the same sources array with two vector
        // arguments.
        MusicNotes.addMusicNotes(gameObject, sounds, new Vector3(0.45f, 3.0f, -1.80f), new Vector3(0, 0f, 0));
    }
}
