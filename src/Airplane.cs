/*
 * Drives a tappable airplane through two animator layers: a tap while idle starts flight, and a
 * tap while flying starts a turn, each with a matching clip. Update copies the current state of
 * layer 0 and layer 1 into fields every frame, and OnMouseDown reads those fields, so a tap acts
 * on the state seen in the last frame. Once the animator reaches the flight or turn state, Update
 * clears the bool that led there, so each bool works as a one-shot request.
 */
using UnityEngine;

public class Airplane: Experience
{
    private int flightIdle = Animator.StringToHash("Flight State.airplane_idle");
    private int flightInSky = Animator.StringToHash("Flight State.airplane_flight");
    private int airplaneTurn = Animator.StringToHash("Airplane Turn.turn");
    private AnimatorStateInfo stateInfoFlightState;
    private AnimatorStateInfo stateInforAirplaneTurn;
    /// <summary>
    /// Set by a tap that asked for flight, so that Update clears the "flight" bool only once, after
    /// layer 0 has entered the flight state.
    /// </summary>
    private bool firstFlightInSky = false;
    private bool firstAirplaneTurn = false;
    
    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudiosAirplane();
    }

    void Update()
    {
        stateInfoFlightState = anim.GetCurrentAnimatorStateInfo(0);
        stateInforAirplaneTurn = anim.GetCurrentAnimatorStateInfo(1);
        if (stateInfoFlightState.fullPathHash == flightInSky && firstFlightInSky == true)
        {
            anim.SetBool("flight", false);
            firstFlightInSky = false;
        }
        // Same one-shot pattern on layer 1: the "turn" bool is cleared as soon as the turn state
        // is reached.
        if (stateInforAirplaneTurn.fullPathHash == airplaneTurn && firstAirplaneTurn == true)
        {
            anim.SetBool("turn", false);
            firstAirplaneTurn = false;
        }
    }

    void OnMouseDown()
    {
        if (stateInfoFlightState.fullPathHash == flightIdle)
        {
            anim.SetBool("flight", true);
            Play("airplane_flight");
            if (!firstFlightInSky)
            {
                firstFlightInSky = true;
            }
        }

        if (stateInfoFlightState.fullPathHash == flightInSky)
        {
            anim.SetBool("turn", true);
            Play("airplane_turn");
            firstAirplaneTurn = true;
        }
    }

    void SetAudiosAirplane()
    {
        // In a challenge, three sources are added and the third loops the idle clip at a quarter
        // of full volume. Otherwise only two sources are added and nothing plays until a tap.
        if(PleIQARController.arInChallenge)
        {
            AddAudioSources(gameObject, 3);
            sounds = GetComponents<AudioSource>();
            SetAudioMixers(sounds, "Experience", "Character");
            sounds[2].clip = GetComponent<SoundsHandler>().GetSound("airplane_idle");
            sounds[2].loop = true;
            sounds[2].volume = 0.25f;
            sounds[2].Play();
        }else
        {
            AddAudioSources(gameObject, 2);
            sounds = GetComponents<AudioSource>();
            SetAudioMixers(sounds, "Experience", "Character");
        }
        
    }
    
}
