/*
 * Swaps the lizard's body and eye textures with a fade, and plays an eating sound when the
 * animator enters its eating state. Start finds the body and eye renderers by name and takes their
 * materials. It gets the SoundsHandler and Animator from the object four parents up, then adds one
 * audio source. A click picks a random texture index and loads the new textures into each
 * material's second slot, and it may also start an animation. Update ramps the shared blen value
 * back to 1 and polls the base layer on every frame.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Lizard : Experience {

    private LizardSwicherTextures lizardTextures;
    private GameObject lizardBody;
    private GameObject lizardEyeLeft;
    private GameObject lizardEyeRight;
    private Material bodyMat;
    private Material eyeLeftMat;
    private Material eyeRightMat;

    /// <summary>
    /// Full-path hashes compared with AnimatorStateInfo.fullPathHash in Update; the "Lizard State"
    /// prefix must match the controller's state-machine path or no branch ever fires.
    /// </summary>
    private int lizardIdle = Animator.StringToHash("Lizard State.lizard_idle");
    private int lizardWalking = Animator.StringToHash("Lizard State.lizard_walking");
    private int lizardEating = Animator.StringToHash("Lizard State.lizard_eating");

    /// <summary>
    /// One-shot flags: a state's branch clears its own flag and sets the other two, so each branch
    /// runs on the first frame a state is seen rather than on every frame.
    /// </summary>
    private bool lizardInIdle = true;
    private bool lizardInWalking = true;
    private bool lizardInEating = true;

    /// <summary>
    /// Fade speed in blend units per second; at 0.5 a full 0 to 1 fade takes two seconds.
    /// </summary>
    private float change_velocity = 0.5f;
    /// <summary>
    /// Shared by body and both eyes; ChangeTexture and ChangeTexture2 reset it to 0 and Update
    /// raises it to 1.
    /// </summary>
    private float blen;

    // Use this for initialization
    void Start()
    {
        lizardTextures = gameObject.GetComponent<LizardSwicherTextures>();
        lizardBody = GameObject.Find("lizard_body");
        lizardEyeLeft = GameObject.Find("lizard_eye_left");
        lizardEyeRight = GameObject.Find("lizard_eye_right");

        // Renderer.material gives each renderer its own material instance, so these texture and
        // blend writes do not affect other objects sharing the asset.
        bodyMat = lizardBody.GetComponent<Renderer>().material;
        eyeLeftMat = lizardEyeLeft.GetComponent<Renderer>().material;
        eyeRightMat = lizardEyeRight.GetComponent<Renderer>().material;

        // Four parents up from COG_Joint (JOINTS, CHAMeLEON_RIG, Lizard, prefab root) is the
        // prefab instance that Lizard_Experience created, which carries the SoundsHandler and
        // Animator.
        soundsHandler = gameObject.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<SoundsHandler>();
        anim = gameObject.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Animator>();
        // Must run before the eating branch in Update, which uses sounds[0].
        SetAudioLizard();
    }

    // Update is called once per frame
    void Update()
    {
        if (blen < 1)
        {
            // Mathf.Min stops the value at exactly 1, which ends the writes; at 60 fps each frame
            // adds about 0.0083, so about 120 frames.
            blen = Mathf.Min(1, blen + change_velocity * Time.deltaTime);
            bodyMat.SetFloat("_TexBlend", blen);
            eyeLeftMat.SetFloat("_TexBlend", blen);
            eyeRightMat.SetFloat("_TexBlend", blen);
        }
        // Kept in the base-class field so OnMouseDown can check for idle without querying again.
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == lizardIdle && lizardInIdle)
        {
            lizardInIdle = false;
            lizardInWalking = true;
            lizardInEating = true;
        }
        else if (stateInfo.fullPathHash == lizardWalking && lizardInWalking)
        {
            lizardInWalking = false;
            lizardInEating = true;
            lizardInIdle = true;
        }
        else if (stateInfo.fullPathHash == lizardEating && lizardInEating)
        {
            lizardInEating = false;
            lizardInWalking = true;
            lizardInIdle = true;
            // The clip is reassigned on each entry to eating, then played on the single source.
            sounds[0].clip = soundsHandler.GetSound("lizard_eating_fly");
            sounds[0].Play();
        }
    }

    void OnMouseDown()
    {
        // The same index picks from both arrays, so texturesEyes needs at least as many entries as
        // texturesBody.
        int i = Random.Range(0, lizardTextures.texturesBody.Length);
        ChangeTexture(lizardTextures.texturesBody[i]);
        ChangeTexture2(lizardTextures.texturesEyes[i]);
        // A new animation starts only from idle; Random.Range(0, 2) gives id 0 or 1 before the go
        // trigger.
        if (stateInfo.fullPathHash == lizardIdle)
        {
            anim.SetInteger("id", Random.Range(0, 2));
            anim.SetTrigger("go");
        }
    }

    // Methods
    public void ChangeTexture(Texture2D new_texture)
    {
        // The texture last placed in _MainTex2 moves to _MainTex and the new one takes _MainTex2;
        // setting blen to 0 makes Update ramp _TexBlend again from the start.
        bodyMat.SetTexture("_MainTex", bodyMat.GetTexture("_MainTex2"));
        bodyMat.SetTexture("_MainTex2", new_texture);
        blen = 0;
    }

    public void ChangeTexture2(Texture2D new_texture2)
    {
        // Both eyes get the same texture, and the same shared blen value drives their fade
        // together with the body.
        eyeRightMat.SetTexture("_MainTex", eyeRightMat.GetTexture("_MainTex2"));
        eyeRightMat.SetTexture("_MainTex2", new_texture2);
        blen = 0;

        eyeLeftMat.SetTexture("_MainTex", eyeLeftMat.GetTexture("_MainTex2"));
        eyeLeftMat.SetTexture("_MainTex2", new_texture2);
        blen = 0;
    }

    private void SetAudioLizard()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixer(sounds[0], "Experience", "Character");
    }
}
