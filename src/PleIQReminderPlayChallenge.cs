/*
 * Plays a companion reminder voice in challenges once TIME_LAPSE seconds pass with no input. The
 * clip alternates between a generic clip and a challenge clip. Each name list is reordered once in
 * Start and then cycled through with static indices. A touch, or a change in gyroscope attitude
 * while usingGyroscope is set, stops the voice and restarts the countdown. A standby coroutine
 * then blocks further resets until the finger lifts or TIME_STANDBY seconds pass. The countdown
 * and its flags are static so other code can restart or stop it. Playback goes through the Speak
 * companion when one is set, otherwise through this object's AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

public class PleIQReminderPlayChallenge : MonoBehaviour {

    /// <summary>
    /// Static so that the static ResetCounterReminderPlay can restart the countdown that Update
    /// runs down.
    /// </summary>
    private static float timeLeft;
    private static bool stopTimer = false;
    public static AudioSource sound;
    private AudioClip clip;

    /* Sonidos disponibles para el companion genéricos*/
    private string[] nameSoundsGeneric = new string[]
    {
      "Hello_Are_You_There",
      "Hello_Are_You_There_Lets_Explore",
      "Hello_Are_You_There_Lets_Learn",
      "Hello_Are_You_There_Lets_Play",
      "Hey_Do_You_Want_Play_With_Me"      
    };

    /* Sonidos disponibles para el companion cuando el tracking siga abierto*/
    private string[] nameSoundsTracking = new string[]
    {
      "Hello_Are_You_There_Lets_Complete_The_Challenge",
      "Hello_Are_You_There_Little_Missing_To_Complete_The_Challenge",
      "Continue_Playing_To_Complete_The_Challenge"
    };
        
    /// <summary>
    /// Static rotation positions, shared by every instance, so the clip order carries on instead of
    /// restarting at the first name.
    /// </summary>
    private static int nG = 0;
    private static int nC = 0;
    private enum typeSound { Generic, Challenge};
    /// <summary>
    /// Holds an enum name as a string, compared with ToString() results, and flips after each play
    /// so the two lists alternate.
    /// </summary>
    private string typeSoundSelect;
    /// <summary>
    /// Set by other code to stop the reminder. Update acts on it once and clears it.
    /// </summary>
    public static bool reminderPlayChallengeStop;
    /// <summary>
    /// While true, every reset request only logs, so the countdown stays as it is.
    /// </summary>
    public static bool dontResetUntilClose;
    /// <summary>
    /// These gates are cleared when a touch or gyroscope reset begins, and CountTimeStandBy turns
    /// them back on.
    /// </summary>
    private bool enableResetByMouseDown = true;
    private bool enableResetByGyroscope = true;
    private bool buttonUp;
    /// <summary>
    /// Standby in whole seconds, checked once per second by CountTimeStandBy. TIME_LAPSE is the
    /// silence in seconds before a reminder plays.
    /// </summary>
    private static int TIME_STANDBY = 3;
    public static float TIME_LAPSE = 60.0f;
    public static bool usingGyroscope;
    private Quaternion initAttitude;
    private Quaternion newAttitude;

    public VoiceSeq sequenceVoice;
    public Speak speakCompanion;
    /// <summary>
    /// True only between a play and the next stop, so StopSoundReminder does nothing when no
    /// reminder was started.
    /// </summary>
    private bool playReminderSound;
   
    /// <summary>
    /// The lists are reordered before any clip is played. The gyroscope reference is taken only
    /// when the gyroscope is already enabled, and then the first countdown starts.
    /// </summary>
    void Start () {

        sound = GetComponent<AudioSource>();
        DisorderSounds();
        typeSoundSelect = typeSound.Generic.ToString();

        if (Input.gyro.enabled) {

            initAttitude = Input.gyro.attitude;
        
        }

        ResetCounterReminderPlay();
	}
	
	void Update () {

        // True on every frame the button is held, but ResetByMouseDown is gated by
        // enableResetByMouseDown, so only the first frame of a hold resets.
        if (Input.GetMouseButton(0))
        {
            ResetByMouseDown();    
        }

        if (Input.GetMouseButtonUp(0))
        {
            buttonUp = true;
        }

        if (usingGyroscope) {

            CheckMoveGyroscope();
        
        }
        
        // Stops any playing voice and freezes the countdown until the next successful
        // ResetCounterReminderPlay.
        if (reminderPlayChallengeStop)
        {
            StopSoundReminder();
            stopTimer = true;
            reminderPlayChallengeStop = false;
        }

        if (!stopTimer)
        {
            // With TIME_LAPSE 60, a reminder plays after 60 seconds without input. The countdown
            // then restarts, so the next one comes 60 seconds later.
            timeLeft -= Time.deltaTime;

            if (timeLeft <= 0)
            {
                PlaySoundReminder();
                ResetCounterReminderPlay();
            }
        }
	}

    /* Metodos estaticos */

    //Reinicia el tiempo y activa el companion
    public static void ResetCounterReminderPlay()
    {
        if (!dontResetUntilClose)
        {
            Debug.Log("<reminder> - Reset Reminder Play Challenge");

            // In these two scenes the timer is left stopped, so no reminder ever plays there.
            if (SceneManager.GetActiveScene().name != "Challenge_LIN_VIS_2_Space" &&
                SceneManager.GetActiveScene().name != "Challenge_NAT_KIN_1_Recycle")
            {
                stopTimer = false;
                timeLeft = TIME_LAPSE;
                reminderPlayChallengeStop = false;
            }
            else
            {
                stopTimer = true;
            }
        }
        else {

            Debug.Log("<reminder> - Reset stopped by dontResetUntilClose");
        }
    }

    private void ResetByMouseDown() {

        // Touch resets are ignored once the challenge has finished.
        if (enableResetByMouseDown && !ChallengeController.instance.challengeFinished) {

            StartCoroutine(CountTimeStandBy());
            enableResetByMouseDown = false;
            ResetReminder();
        }
    }

    private void CheckMoveGyroscope() {

        if (enableResetByGyroscope) {

            newAttitude = Input.gyro.attitude;

            // Only x, y and z are compared, and any difference counts as movement. The reference
            // then moves to the new attitude, so the next check measures from there.
            if (initAttitude.x != newAttitude.x ||
                initAttitude.y != newAttitude.y ||
                initAttitude.z != newAttitude.z)
            {
                ResetByGyroscope();
                initAttitude = newAttitude; 
            }

        }
    }

    private void ResetByGyroscope() {

        if (enableResetByGyroscope) {

            StartCoroutine(CountTimeStandBy());
            enableResetByGyroscope = false;
            ResetReminder();
        }
    }

    /// <summary>
    /// Stopping comes first so a voice in progress ends even when ResetCounterReminderPlay declines
    /// to restart the timer.
    /// </summary>
    private void ResetReminder() {
            
        StopSoundReminder();
        ResetCounterReminderPlay();
    }

    /// <summary>
    /// Waits one second per pass, for at most TIME_STANDBY passes. If the finger was lifted, both
    /// gates reopen and the countdown restarts from the release. Otherwise both gates reopen after
    /// the last pass. For example, holding for the full 3 seconds reopens them at second 3.
    /// </summary>
    IEnumerator CountTimeStandBy()
    {

        int i = 1;

        while (i <= TIME_STANDBY)
        {
            yield return new WaitForSeconds(1);

            if (buttonUp) {

                // Cleared here so one release is handled only once.
                buttonUp = false;

                enableResetByMouseDown = true;
                enableResetByGyroscope = true;
                ResetReminder();
                break;
            }

            if (i == TIME_STANDBY) {

                enableResetByMouseDown = true;
                enableResetByGyroscope = true;
            }
            
            i++;

        }

    }

    /// <summary>
    /// Estableciendo el Companion que utilizaran los reminders en los challenges que lo utilicen
    /// </summary>
    public void SetSpeakCompanionInChallenge(Speak spk) {

        this.speakCompanion = spk;
    }

    //Deteneel sonido/voz del reminder
    void StopSoundReminder() {

        if (playReminderSound)
        {
            playReminderSound = false;

            // With a companion set, its voice sequence is stopped instead of the AudioSource.
            if (speakCompanion != null) {

                speakCompanion.StopVoiceSeq();
            }
            else
            {
                if (sound.isPlaying)
                {
                    sound.Stop();
                }

            }
        }
    }

    //Reproduce el sonido/voz del reminder
    void PlaySoundReminder()
    {

        playReminderSound = true;

        string clipName;
        
        // Example: with five generic names and nG at 4, the fifth clip plays, nG becomes 5, which
        // equals Length, and wraps to 0.
        if (typeSoundSelect == typeSound.Generic.ToString())
        {
            clipName = nameSoundsGeneric[nG];
            // The clip path includes the app language, so each language has its own folder of
            // reminder clips.
            clip = Resources.Load("Sounds/" + WelveLorInfo.instance.LANGUAGE_APP + "/Companion/Reminders/" + clipName) as AudioClip;

            nG++;

            if (nG == nameSoundsGeneric.Length)
            {
                nG = 0;
            }

            typeSoundSelect = typeSound.Challenge.ToString();
        }
        else
        {
            clipName = nameSoundsTracking[nC];
            clip = Resources.Load("Sounds/" + WelveLorInfo.instance.LANGUAGE_APP + "/Companion/Reminders/In Challenge/" + clipName) as AudioClip;

            nC++;

            if (nC == nameSoundsTracking.Length)
            {
                nC = 0;
            }
            typeSoundSelect = typeSound.Generic.ToString();

        }

        // A set companion takes precedence over the AudioSource, matching the choice made in
        // StopSoundReminder.
        if (speakCompanion != null)
        {
            sequenceVoice = new VoiceSeq(clip);
            speakCompanion.PlayVoiceSeq(sequenceVoice,false);
        }
        else
        {
            sound.clip = clip;
            sound.Play();
        }
        clip = null;
    }

    //Reordena como se reproducirán los sonidos
    private void DisorderSounds()
    {
        // Runs once per instance in Start. The name arrays belong to the instance while the
        // rotation indices are static.
        Challenge.DisorderStringOptions(nameSoundsGeneric);
        Challenge.DisorderStringOptions(nameSoundsTracking);
       
    }

}
