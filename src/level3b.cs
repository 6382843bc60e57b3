/*
 * Scripts a level's opening and answer sequence with path-follow states. The chair rides
 * mini_path1, then a companion line plays. QuestionAnswered plays perm half a second later and
 * schedules steps at 1, 2.4 and 4. First the talking clouds close and ple2 walks away, next the
 * view trigger fires and ple1 walks away, and last the chair rides mini_path2, after which action
 * 1 opens and a second line plays.
 */
using UnityEngine;


public class Level3b : CLevel
{
    public PleiqMiniCharacter mini;
    public WelvelorCharacter     ple1, ple2;
    public GameObject bubbles;

    public float mini_vel = 2f;

    public GameObject[] mini_path1;
    public GameObject[] ple_path1;

    public GameObject[] ple_path2;
    public GameObject[] mini_path2;

    public GameObject chair;

    public AudioSource perm;

    public AudioManager companionVoices;
    
    public ActionManager actionManager;

    private SetAnimatorParameter setAnimatorParameters;

    public Animator talkingCloud1;
    public Animator talkingCloud2;
    
    void Start()
    {
        StartCoroutine( ChallengeController.instance.DisplayBarInStart(4.5f) );
        // The SetAnimatorParameter on this same object drives the endview trigger.
        setAnimatorParameters = GetComponent<SetAnimatorParameter>();
        var pf = new PathFollow(chair, toV3(mini_path1), mini_vel);
        pf.callback = delegate
        {
            companionVoices.PlayAudio(SoundCompanions.T2_t1_c1);
        };
        mini.PushState(pf);
        
    }

    public void QuestionAnswered()
    {
        perm.PlayDelayed(0.5f);
        var seq = new ESequence();
        seq.On(1.4f, delegate
        {
        });
        seq.On(1f, delegate
        {
            talkingCloud1.SetTrigger("end_talking");
            talkingCloud2.SetTrigger("end_talking");
            // Passing the character's animator and "walking" makes the state hold the walking
            // animation on while the path runs.
            var pf = new PathFollow(ple2.gameObject, toV3(ple_path2), ple2.vel, ple2.anim, "walking");
            pf.callback = delegate
            {
                
            };
            ple2.PushState(pf);
        });
        seq.On(2.4f, delegate
        {
            setAnimatorParameters.activateTriggerParameter("endview");
            
            var pf = new PathFollow(ple1.gameObject, toV3(ple_path1), ple1.vel, ple1.anim, "walking");
            ple1.PushState(pf);
           
        });
        seq.On(4f, delegate
        {
            var pf = new PathFollow(chair, toV3(mini_path2), mini_vel);
            pf.callback = delegate
            {
                actionManager.ActivateAction(1);
                companionVoices.PlayAudio(SoundCompanions.T2_t1_c2);
            };
            mini.PushState(pf);
        });
        PlaySequence(seq);
    }
}
