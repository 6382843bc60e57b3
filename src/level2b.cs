/*
 * Scripts a level's character moves as chained path-follow states. On load, the chair rides
 * pre_path on mini, then the guide audio plays and action 0 activates. QuestionAnswered makes ple
 * walk ple_path. Then ple is parented to mini while the chair rides pre_path2, and when that ends
 * action 1 opens, the totem animates and ple's extra walking state is popped.
 */
using UnityEngine;


public class Level2b : CLevel
{
    public PleiqMiniCharacter mini;
    public WelvelorCharacter     ple;
    public float              mini_vel = 2f;
    public FixTransform       armfix1, armfix2;

    public AudioSource please_audio;
    public AudioSource guide_audio;

    public GameObject[] pre_path;
    public GameObject[] ple_path;

    public GameObject[] pre_path2;
    public GameObject[] ple_path2;

    public GameObject chair;

    public ActionManager actionManager;
    public AudioManager companionVoices;

    public Animator totemAnimator;
    
    void Start()
    {
        StartCoroutine( ChallengeController.instance.DisplayBarInStart(7.5f) );
        
        var pf = new PathFollow(chair, toV3(pre_path), mini_vel);
        pf.callback = delegate
        {
            guide_audio.Play();
            actionManager.ActivateAction(0);
        };
        mini.PushState(pf);
    }

    /// <summary>
    /// A state with no Update that only keeps the walking animation on. It lets a character look
    /// like it is walking while being carried.
    /// </summary>
    class WalkaState : OWS.State
    {
        WelvelorCharacter ch;
        public WalkaState(WelvelorCharacter c)
        {
            ch = c;
        }

        public override void Start()
        {
            ch.anim.SetBool("walking", true);
        }

        public override void End()
        {
            ch.anim.SetBool("walking", false);
        }
    }

    public void QuestionAnswered()
    {
        please_audio.Play();
        var seq = new ESequence();
        seq.On(1.4f, delegate
        {
            PathFollow pf;
            pf = new PathFollow(ple.gameObject, toV3(ple_path), ple.vel, ple.anim, "walking");
            ple.PushState(pf);
            pf.callback = delegate
            {
                var pf2 = new PathFollow(chair, toV3(pre_path2), mini_vel);
                mini.PushState(pf2);
                // ple keeps the walking pose while its own PathFollow is done.
                ple.PushState(new WalkaState(ple));
                // ple is parented to mini so that it moves along with the chair's owner during
                // pf2.
                ple.transform.SetParent(mini.transform);
                armfix1.enabled = armfix2.enabled = true;
                pf2.callback = delegate
                {
                    actionManager.ActivateAction(1);
                    totemAnimator.enabled = true;
                    
                    companionVoices.PlayAudio(SoundCompanions.T1_t2_r1);
                    
                    // Popping the WalkaState runs its End, which turns the walking animation off.
                    ple.PopState();
                };
            };
        });
        PlaySequence(seq);
    }
}
