/*
 * A space-scene letter that turns toward the camera while highlighted or taken, swells while
 * highlighted or just tapped, and plays its spoken name on tap. FixedUpdate uses damped,
 * spring-like smoothing for both the rotation blend and the scale. highlight and taken are public
 * and are not set here, and DestroyLetter adds a Rigidbody and removes the object after three
 * seconds.
 */
using UnityEngine;

public class SpaceLetter : Experience
{
    public float size_increment = 1f;
    public float grow_vel = 3f;
    public float grow_k = 0.1f;
    public bool highlight;

    private float rot_mix_k = 0.03f;

    private float size_state;
    private float size_vel;

    public char id;
    public bool taken;

    private Vector3 base_size;

    private float mdt;

    public Quaternion rest_rot;
    public Quaternion hl_rot;
    private float rot_mix;
    private float rot_mix_vel;
    private AudioSource audioNameLetter;

    // Use this for initialization
    void Start()
    {
        base_size = transform.localScale;
        // Starting at -1/size_increment makes the scale factor 1 + size_state * size_increment
        // equal 0, so the letter grows in from nothing.
        size_state = -1f / size_increment;
    }

    void OnMouseDown()
    {
        // A tap starts a half-second pulse that adds 0.5 to the target size state.
        mdt = 0.5f;
        audioNameLetter = GameObject.Find("Sounds").transform.Find("NameLetterInSpace").GetComponent<AudioSource>();
        // The letter is read from the eighth character of the object name. For Spanish, an 'n'
        // followed by another 'n' in the ninth character selects the "NN" clip.
        char id = this.gameObject.name[7];
        Debug.Log("<challenge><letter> - TouchLetter() -gameObject.name: " + this.gameObject.name + " id: " + id);
        if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES") && id == 'n' && this.gameObject.name[8] == 'n')
        {
            audioNameLetter.clip = GetAudioClipTeacherLetter("NN");
        }
        else
        {
            audioNameLetter.clip = GetAudioClipTeacherLetter(GetLetterCharReviewed(id).ToString());
        }
        audioNameLetter.Play();
 
    }

    public void DestroyLetter()
    {
        // The added Rigidbody hands the letter to physics until the delayed Destroy removes it.
        gameObject.AddComponent<Rigidbody>();
        Destroy(gameObject, 3f);
    }


    void FixedUpdate()
    {
        float state = 0;
        if (highlight)
        {
            state++;
        }
        else 
        {
            transform.localRotation = Quaternion.Lerp(transform.localRotation, rest_rot, 0.5f * Time.fixedDeltaTime);
        }

        Camera c = Camera.main;

        rot_mix_vel *= 0.8f;
        // rot_mix moves by its damped velocity and is clamped to 0..1. It then moves 3 percent of
        // the way toward 1 when highlighted or taken, or toward 0 otherwise. The velocity is
        // re-derived from the step, so the blend carries momentum.
        float n_rot_mix = Mathf.Clamp(rot_mix + rot_mix_vel * Time.fixedDeltaTime, 0, 1);
        if (highlight || taken)
        {
            n_rot_mix = n_rot_mix + (1f - n_rot_mix) * rot_mix_k;
        }
        else
        {
            n_rot_mix = n_rot_mix + (0f - n_rot_mix) * rot_mix_k;
        }
        rot_mix_vel = (n_rot_mix - rot_mix) / Time.fixedDeltaTime;
        rot_mix = n_rot_mix;
        // Facing the camera gives the highlight rotation, and the final rotation blends from
        // rest_rot to it by rot_mix.
        transform.LookAt(c.transform.position, c.transform.up);
        hl_rot = transform.localRotation;

        transform.localRotation = Quaternion.Lerp(rest_rot, hl_rot, rot_mix);

        if (mdt > 0)
        {
            state = state + 0.5f;
            mdt -= Time.fixedDeltaTime;
        }

        size_vel *= 0.8f;
        float n_s_s = size_state + size_vel * Time.fixedDeltaTime;
        // The target state is 0 when idle, 1 when highlighted, plus 0.5 during the tap pulse. A
        // highlighted, tapped letter with size_increment 1 heads toward 2.5 times its base size.
        n_s_s = n_s_s + (state - n_s_s) * grow_k;
        size_vel = (n_s_s - size_state) / Time.fixedDeltaTime;
        size_state = n_s_s;

        transform.localScale = base_size * (1f + size_state * size_increment);
    }

    private char GetLetterCharReviewed(char c)
    {
        Debug.Log("<challenge><letter> - GetLetterCharReviewed() " + c.ToString());
        // Accented vowels map to plain ones for the clip lookup, and all other characters pass
        // through unchanged.
        switch (c)
        {
            case 'á': return 'a';
            case 'é': return 'e';
            case 'í': return 'i';
            case 'ó': return 'o';
            case 'ú': return 'u';
            default: return c;
        }
    }
}
