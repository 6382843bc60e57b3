/*
 * Spawns a ball for an AR marker, one at a time, and places that ball's matching environment
 * prefab under the tracker. It also positions and fades a shadow under the ball. Start caches the
 * Walls, Shadow and Ground children, shuffles the ball order in normal mode and spawns the first
 * ball. NewBall spawns only while a "letter_b" or "marker_ball" trackable is found; otherwise it
 * sets reset, and Update retries once tracking returns. seq advances modulo the ball count, so the
 * order cycles.
 */
using UnityEngine;

public class Balls : Experience
{
    public GameObject[] environments;

    string[] ballNames = new string[] { "ball_basketball", "ball_football", "ball_american" };
    /// <summary>
    /// Each value indexes both ballNames and environments, so environments needs at least three
    /// entries; Start shuffles this array in normal mode.
    /// </summary>
    int[] sequence = new int[] { 0, 1, 2 };
    GameObject walls;
    GameObject ground;
    GameObject shad;

    public float forceToLaunch = 1450f;    
    public float ani_time = 1f;
    public float lifetime = 10f;
    public float initial_rot = 0.3f;
    public float minMagnitude = 0.01f;

    public float minImpactSound = 1f;
    public float maxImpactSound = 4f;

    public Vector3 origin;

    public float shadowSizeMul = 1.2f;
    public float maxShadowSize = 2.2f;

    public float shadowIntensity = 0.5f;
    public float shadowLimits = 1.0f;

    public float deathDuration = 1.0f;
    
    int seq;
    /// <summary>
    /// Set when NewBall could not spawn for lack of a matching trackable; Update clears it after
    /// spawning, so the retry happens once.
    /// </summary>
    bool reset; 
    
    void Update()
    {
        // Esperar a un tracking
        if(reset && PleIQTrackableEventHandler.isTracking)
        {
            if(PleIQDataTrackable.trackableFound.Contains("letter_b") || PleIQDataTrackable.trackableFound.Contains("marker_ball"))
            {
                this.NewBall();
                reset = false;
            }
        }
    }

    // Use this for initialization
    void Start ()
    {
        this.walls = transform.Find("Walls").gameObject;
        this.shad = transform.Find("Shadow").gameObject;
        this.ground = transform.Find("Ground").gameObject;        
        this.shad.transform.position = transform.position;
        
        if (DataController.instance.IsNormalMode())
            Challenge.DisorderIntOptions(this.sequence);

        seq = 0;

        this.NewBall();
    }

    public void PlayHitSound()
    {
        // Walls are turned off on a hit, and NewBall turns them back on for the next ball.
        walls.SetActive(false);
        GetComponent<AudioSource>().Play();
    }

    public void NewBall()
    {
        AsyncExperienceLoader experienceLoader = GetComponentInParent<AsyncExperienceLoader>();

        if (PleIQTrackableEventHandler.isTracking)
        {
            if (PleIQDataTrackable.trackableFound.Contains("letter_b") || PleIQDataTrackable.trackableFound.Contains("marker_ball"))
            {
                this.walls.SetActive(true);

                // The path comes from the shuffled index; for example, with sequence {2,0,1} and
                // seq 0, this loads "/Objects/ball_american" and the next line takes
                // environments[2].
                GameObject objX = experienceLoader.bank.GetAsset<GameObject>("/Objects/" + this.ballNames[this.sequence[this.seq]]);
                GameObject env = this.environments[this.sequence[this.seq]];

                // Forma de ball                
                GameObject ball = GameObject.Instantiate(objX);
                Debug.Log("<experience> NewBall() " + ball.name);
                // The new Ball receives this instance through SetParent.
                ball.AddComponent<Ball>().SetParent(this);
                ball.transform.position = transform.position + origin;
                ball.transform.rotation = UnityEngine.Random.rotation;


                // The object two parents up is treated as the tracker; an existing "Environment"
                // child is destroyed so only one environment stays under it.
                GameObject tracker = transform.gameObject.transform.parent.transform.parent.gameObject;
                if(tracker.transform.Find("Environment"))
                {
                    GameObject.Destroy(tracker.transform.Find("Environment").gameObject);
                }                

                // Prefab
                GameObject game_object = GameObject.Instantiate(env);
                SetScale(game_object, 0.23f, 0.23f, 0.23f);
                SetPosition(game_object, 0f, -0.55f, 0f);
                SetRotation(game_object, 0f, 180f, 0f);

                // The wrapper is named "Environment" so the next NewBall call can find and destroy
                // it.
                GameObject prefab = new GameObject("Environment");
                SetParent(prefab, tracker, false);
                if (DataController.instance.InStandardARMode())
                    prefab.transform.localPosition = Vector3.zero;
                else
                    prefab.transform.localPosition = new Vector3(0, 1.0f, 0);

                SetParent(game_object, prefab, false);

                // The index wraps; for example, seq 2 becomes (2+1)%3 = 0.
                this.seq = (seq + 1) % this.ballNames.Length;
            }
            else
                reset = true;
        }
        else
            reset = true;
    }

    public void SetShadow(Vector3 pos, float size)
    {
        // Suelo
        Matrix4x4 localToWorldMatrix = this.ground.transform.localToWorldMatrix;
        // The ground's world up vector and its offset groundDist form a plane equation, so Dot(p,
        // groundUp) + groundDist is the signed height of p above the ground.
        Vector3 groundUp = localToWorldMatrix.MultiplyVector(new Vector3(0f, 1f, 0f)).normalized;
        Vector3 groundTran = this.ground.transform.position;
        float groundDist = -Vector3.Dot(groundUp, groundTran);

        // Bola
        float dist = Vector3.Dot(pos, groundUp) + groundDist;
        // pos - groundUp*dist projects the ball onto the plane, and the shadow is then lifted 2
        // units along the normal.
        this.shad.transform.position = pos + groundUp * (-dist + 2f);

        // Resultado
        dist = Mathf.Max(0f, Mathf.Abs(dist) - size / 2f);
        
        // For example, size 1 and dist 1 give 1*min(2, 2.2)*1.2 = 2.4, and intensity 0.5/(1+1) =
        // 0.25; higher balls cast wider, fainter shadows up to the cap.
        float shadSize = size * Mathf.Min((1f + dist), this.maxShadowSize) * this.shadowSizeMul;
        float shadIntensity = this.shadowIntensity * (1f / (1f + dist));

        // Limits shader
        Vector3 localShadPos = this.ground.transform.worldToLocalMatrix.MultiplyPoint(this.shad.transform.position);
        // The shadow is hidden when its ground-local position falls outside ±shadowLimits on x or
        // z, or below the ground plane.
        if (
            localShadPos.x < -this.shadowLimits || localShadPos.x > + this.shadowLimits                                    ||
            localShadPos.z < -this.shadowLimits || localShadPos.z > + this.shadowLimits                                    ||
            localShadPos.y < 0)
        {
            shadIntensity = 0f;
        }
        

        // Forma
        Renderer rend = this.shad.GetComponent<Renderer>();
        rend.material.SetColor("_TintColor", new Color(0f, 0f, 0f, shadIntensity));



        this.shad.transform.localScale = new Vector3(shadSize, shadSize, shadSize);        
    }

}
