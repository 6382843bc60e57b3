/*
 * Drives the login and sign-up companion. It restores the saved language, makes the model
 * clickable, and plays a hello animation and greeting on click while idle. It also speaks status
 * messages for login and registration results. Each message method maps to a fixed index in a name
 * array and goes through PlayAudio, which stops any current clip and voice sequence before
 * starting the new one via Speak. Update polls the animator's layer-0 state, and the click handler
 * and the hello/celebration flags use that reading.
 */
using UnityEngine;

public class Companion_In_Login : Experience{

    /// <summary>
    /// Full-path hashes are compared with stateInfo.fullPathHash, so these strings must match the
    /// animator's layer and state names exactly.
    /// </summary>
    int companionIdle = Animator.StringToHash("Companion State.companion_idle");
    int companionHello = Animator.StringToHash("Companion State.companion_hello");
    int companionCelebration = Animator.StringToHash("Companion State.companion_celebration");
    /// <summary>
    /// A click sets the hello flag; Update flips hello to celebration once the hello state is seen,
    /// and back again once the celebration state is seen.
    /// </summary>
    bool companionInHello, companionInCelebration;

    //Global Info
    public VoiceSeq sequenceVoice;
    public Speak speakCompanion;
    private int num;
    private int numOld;

    string[] nameSoundsHelloRegards = {"companion_hello"};
    /// <summary>
    /// Indices matter: the Play methods below pick entries by position, for example PlayNeedData
    /// uses index 4 and PlayLimitSessionError uses index 6.
    /// </summary>
    string[] nameSoundsGeneral = {"Welcome_To_PleIQ", "Try_Again_Incorrect_Data", "Missing_Input_Data", "Internet_Need", "Not_Previous_Data", "Error", "Sessions_Limit"};
    string[] nameSoundsLogin = {"User_Not_Exist"};
    string[] nameSoundsRegister = {"Email_New_Sent", "Email_Used_Acount", "Serial_Not_Valid", "Serial_Used"};
    
    public bool companionNormal;

    void Awake(){
        // Without WelveLorInfo.instance, no language is stored or applied. When no language is
        // saved, only the preference is set to EN, and LANGUAGE_APP is left unchanged.
        if(WelveLorInfo.instance!=null)
        {
            if(string.IsNullOrEmpty(PlayerPrefs.GetString ("LANGUAGE"))){
                PlayerPrefs.SetString ("LANGUAGE", "EN");
            } else
            {
                WelveLorInfo.instance.LANGUAGE_APP =  PlayerPrefs.GetString ("LANGUAGE");
            }
        } 
        else
        {
            Debug.Log("<pleiqinfo> - Waiting for pleiq info");
        }
    }

	// Use this for initialization
	void Start () {
        // Start fills anim, sounds and speakCompanion, which Update, OnMouseDown and every Play
        // method rely on.
        anim = gameObject.GetComponent<Animator>();

        // OnMouseDown needs a collider to receive clicks, so one is added when absent; direction 1
        // puts the capsule along the Y axis.
        if (gameObject.GetComponent<CapsuleCollider>()==null)
        {
            gameObject.AddComponent<CapsuleCollider>();
            CapsuleCollider cc = gameObject.GetComponent<CapsuleCollider>();
            cc.center = new Vector3(0, 0.9f, -0.1f);
            cc.radius = 0.7f;
            cc.height = 1.6f;
            cc.direction = 1;
        }
        
        SetAudiosCompanion();
        speakCompanion = gameObject.GetComponent<Speak>();
	}
	
	// Update is called once per frame
	void Update () {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        
        if (stateInfo.fullPathHash==companionHello && companionInHello)
        {
            companionInHello = false;
            companionInCelebration = true;
        } else
        if (stateInfo.fullPathHash==companionCelebration && companionInCelebration)
        {
            companionInCelebration = false;
            companionInHello = true;
        }

    }

    void OnMouseDown () {
        // Uses the state read in the previous Update, so clicks during hello or celebration are
        // ignored.
        if (stateInfo.fullPathHash==companionIdle)
        {
            anim.SetTrigger("hello");
            sounds[0].clip = GetAudioClip("Companion/" + nameSoundsHelloRegards[0], "ALL");
            PlayInCompanion(sounds[0].clip);

            companionInHello = true;
        }        
    }

    //Funciones que son llamadas en caso de que se acierte o falle en un juego (el companion reacciona)
    public void PlayInCompanion (AudioClip clip) {
        sequenceVoice = new VoiceSeq(clip);
        if (sequenceVoice==null){
            Debug.LogError("<companion> - NULL sequece voice");
        }
        speakCompanion.PlayVoiceSeq(sequenceVoice, false);
    }

    public void SetCelebration()
    {
        anim.SetTrigger("celebration");
    }

    public void SetIdle()
    {
        anim.SetTrigger("idle");
    }

    void SetAudiosCompanion () {
        AddAudioSources(gameObject, 1);
        sounds = gameObject.GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Challenges", "Character");
    }

    public void PlayHello () {
        PlayAudioGeneral(nameSoundsHelloRegards[0]);
    }

    public void PlayCelebration () {
        PlayAudio(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
    }
    
    public void PlayWelcome () {
        PlayAudio(nameSoundsGeneral[0]);
    }

    public void PlayIncorrectData () {
        PlayAudio(nameSoundsGeneral[1]);
        Debug.Log("<companion> - Incorrect Data");
    }

    public void PlayMissingInputData () {
        PlayAudio(nameSoundsGeneral[2]);
        Debug.Log("<companion> - Missing Data");
    }

    public void PlayNeedInternet () {
        PlayAudio(nameSoundsGeneral[3]);
        Debug.Log("<companion> - Need Internet");
    }

    public void PlayUserNotExist () {
        PlayAudio(nameSoundsLogin[0]);
        Debug.Log("<companion> - User Not Exist");
    }

    public void PlayNewEmailSent () {
        PlayAudio(nameSoundsRegister[0]);
        Debug.Log("<companion> - New Email Sent");
    }

    public void PlayEmailUsed () {
        PlayAudio(nameSoundsRegister[1]);
        Debug.Log("<companion> - Incorrect Data");
    }

    public void PlaySerialNotValid () {
        PlayAudio(nameSoundsRegister[2]);
        Debug.Log("<companion> - Serial Not Valid");
    }

    public void PlaySerialUsed () {
        PlayAudio(nameSoundsRegister[3]);
        Debug.Log("<companion> - Serial Used");
    }

    public void PlayError () {
        PlayAudio(nameSoundsGeneral[5]);
        Debug.Log("<companion> - Error");
    }

    public void PlayLimitSessionError () {
        PlayAudio(nameSoundsGeneral[6]);
        Debug.Log("<companion> - Limit Session Error");
    }

    public void PlayNeedData () {
        PlayAudio(nameSoundsGeneral[4]);
        Debug.Log("<companion> - Not Previous Data");
    }

    public void PlayAudio (AudioClip clip) {
        // A null clip, such as a missing resource, is ignored, and whatever is playing continues.
        if (clip!=null)
        {
            // Stopping first keeps the old clip and its voice sequence from overlapping the new
            // one.
            if (sounds[0].isPlaying)
            {
                sounds[0].Stop();
                speakCompanion.StopVoiceSeq();
            }
            sounds[0].clip = clip;
            sequenceVoice = new VoiceSeq(sounds[0].clip);
            if (sequenceVoice==null){
                Debug.LogError("<companion> - NULL sequece voice");
            }
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
        }
    }

    void PlayAudio (string name) {
        // Message clips live under Companion/Login SignUp/, while PlayAudioGeneral reads from
        // Companion/.
        PlayAudio(GetAudioClip("Companion/Login SignUp/" + name, "ALL"));
    }

    void PlayAudioGeneral (string name) {
        // Same stop-then-play steps as PlayAudio, but without the null check on the loaded clip.
        if (sounds[0].isPlaying)
        {
            sounds[0].Stop();
            speakCompanion.StopVoiceSeq();
        }
        sounds[0].clip = GetAudioClip("Companion/" + name, "ALL");
        sequenceVoice = new VoiceSeq(sounds[0].clip);
        if (sequenceVoice==null){
            Debug.LogError("<companion> - NULL sequece voice");
        }
        speakCompanion.PlayVoiceSeq(sequenceVoice, false);
    }
}
