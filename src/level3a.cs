/*
 * Runs a turn-based cube stacking game between the user and one or two characters. Start attaches
 * a Level3aCube to each cube and starts the first turn. NextCube advances turn, either animates a
 * character placing a free cube or waits for the user to drag one, and moves the target marker
 * tcube to the next slot. Each placement, whether animated or dragged, calls OnCubePositioned,
 * which counts it in t_id and calls NextCube again. Once target_sec.Length cubes are placed, the
 * ending plays and the next level loads.
 */
using UnityEngine;


public class Level3a : CLevel
{
    public GameObject[] cube_set;
    public GameObject[] target_sec;
    public int          players = 2;
    /// <summary>
    /// 0 is the user. 1 is mini, and any higher value is ple.
    /// </summary>
    public int          turn;
    public PleiqMiniCharacter mini;
    public WelvelorCharacter     ple = null;
    public GameObject   tcube;
    public Vector3      cube_offset;
    public Vector3      ctarget;
    public GameObject   cube_root;
    public float        cdis_2d = 0.1f;

    public SetAnimatorParameter lets_share;
    public SetAnimatorParameter end_card;
    public SetAnimatorParameter your_turn;
    public GameObject           my_turn;

    public AudioSource sau;
    public AudioSource success;
    
    public ActionManager actionManager;
    public LevelManager levelManager;
    public AudioSource telekinesisAudio;

    private Level3aCube[]      c_set;
    /// <summary>
    /// The count of cubes placed so far.
    /// </summary>
    private int                t_id;

    /// <summary>
    /// Set by Level3aCube when the user touches a cube that is already placed or touches one out of
    /// turn.
    /// </summary>
    [HideInInspector] public bool cubeTouchBadMoment = false;
    private bool oneTime = true;

    private void NextCube(bool first = false)
    {
        // The first out-of-turn touch is reported once as a wrong option. optionCorrect is then
        // restored so that the final ProcessOption reports success.
        if (cubeTouchBadMoment && oneTime)
        {
            var oi = gameObject.GetComponent<OptionInfo>();
            if (oi != null)
            {
                oi.optionCorrect = false;
                oi.ProcessOption(oi);
                oi.optionCorrect = true;
            }
            else
            {
                Debug.LogWarning("Not have OptionInfo added");
            }
            oneTime = false;
        }
        
        tcube.SetActive(false);
        
        if (t_id < target_sec.Length)
        {
            if (!first)
            {
                // Each placement after the first stacks the next slot by cube_offset.
                ctarget += cube_offset;
            }

            // With players 2 and Start setting turn to 0, turns run 1, 0, 1, 0, so mini moves
            // first. With 3 players they run 1, 2, 0.
            turn = (turn + 1) % players;

            if (turn > 0)
            {
                if (your_turn.gameObject.activeSelf)
                {
                    your_turn.activateBoolParameter("convert");
                    your_turn.activateBoolParameter("destroy");
                }

                var s1 = new ESequence();
                s1.On(1.2f, delegate
                {
                    // turn is read when this delayed delegate runs, not when it is scheduled. It
                    // changes only in NextCube, after a cube lands.
                    if (turn == 1)
                        mini.Reach();
                    else
                        ple.Reach();

                    telekinesisAudio.Play();
                    Level3aCube cu = null;
                    foreach (var c in c_set)
                        if (!c.posed)
                            cu = c;

                    if (turn == 1)
                        mini.LookTo(cu.gameObject);
                    else
                        ple.LookTo(cu.gameObject);
                    
                    if (cu != null)
                    {
                        // The cube is marked placed at once, so the user can no longer drag it
                        // while it flies.
                        cu.posed = true;
                        
                        var s = new ESequence();
                        s.On(.6f, delegate
                        {
                            // A Bezier path rises to one unit above the cube, crosses at that
                            // height to one unit above the slot, and drops onto it. With vel 1.0
                            // it takes about one second.
                            var movq = cu.gameObject.AddComponent<MovToQ>();
                            movq.vel = 1.0f;

                            var p = cu.transform.position;
                            var t = ctarget;

                            movq.GoTo(new Vector3(p.x, t.y+1, p.z),
                                      new Vector3(t.x, t.y+1, t.z),
                                      t,
                                      delegate
                                      {
                                          OnCubePositioned(cu);
                                          
                                          lets_share.activateBoolParameter("convert");
                                          lets_share.activateBoolParameter("destroy");
                                      }
                            );
                        });
                        PlaySequence(s);
                    }
                });
                PlaySequence(s1);
            }
            else // user
            {
                var s2 = new ESequence();
                s2.On(1f, delegate
                {
                    your_turn.gameObject.SetActive(true);
                });
                PlaySequence(s2);

                // On the user's turn, the characters look at this level object.
                mini.LookTo(gameObject);
                if (ple != null)
                    ple.LookTo(gameObject);
            }

            // The marker is shown at the new slot. It becomes visible only while the user holds a
            // cube.
            tcube.transform.position = ctarget;
        }
        else
        {
            // The end of the game. The your_turn card is closed, then after 2 seconds the end card
            // shows, and after 4 seconds the next level loads.
            your_turn.activateBoolParameter("convert");
            your_turn.activateBoolParameter("destroy");
            
            sau.Play();
            if (ple != null)
            {
                ple.Congratulations();
            }
            actionManager.AddTaskCompleted();
            var oi = gameObject.GetComponent<OptionInfo>();
            if (oi != null)
            {
                oi.ProcessOption(oi);
            }
            else
            {
                Debug.LogWarning("Not have OptionInfo added");
            }
            mini.Congratulations();

            var seq = new ESequence();
            seq.On(2f, delegate
            { end_card.gameObject.SetActive(true); });
            
            seq.On(4f, delegate
            {
                levelManager.LoadNextLevel();
            });
            PlaySequence(seq);
        }        
    }

    /// <summary>
    /// Called both after a character's animated placement and by Level3aCube when the user drops a
    /// cube on the slot. Setting posed matters for the drag case.
    /// </summary>
    public void OnCubePositioned(Level3aCube c)
    {
        
        c.posed = true;
        success.Play();
        t_id++;
        NextCube();
    }

    void  Start()
    {
        StartCoroutine( ChallengeController.instance.DisplayBarInStart(1f) );

        // Start overwrites turn twice: it is -1 right after the cubes are set up, then 0 before
        // the delayed first NextCube, so that NextCube's increment lands on 1.
        turn = -1;

        c_set = new Level3aCube[cube_set.Length];

        for (int i = 0; i < cube_set.Length; i++)
        {
            // Each cube gets a back reference, so that its drag handling can read turn, ctarget
            // and cdis_2d.
            var ccube = cube_set[i].AddComponent<Level3aCube>();
            ccube.lev = this;
            c_set[i] = ccube;
        }

        ctarget = cube_root.transform.position;
        
        tcube.transform.position = ctarget;

        var seq = new ESequence();
        turn = 0;
        seq.On(0.1f, delegate
        {
            NextCube(true);
        });
        PlaySequence(seq);
    }
}
