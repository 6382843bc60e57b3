/*
 * One floating letter balloon: Start loads its clips and letter texture, then attaches a
 * ConstantForce that pushes it left or right. A click triggers the "play" animation, swaps to a
 * stronger push, plays the balloon effect at once and the letter's sound a second later.
 */
using UnityEngine;


public class Cover_TLN2_Balloon : MonoBehaviour {
	public Renderer letterFront;
    public AudioSource audioBalloon;
    public AudioSource audioEffect;
    public string letter;

    public Animator anim;
    private ConstantForce force;

    Experience exp;
    // Use this for initialization
    void Start () {
        SetTextureLetter();
        force = gameObject.AddComponent<ConstantForce>();
        AddInitialForce();
	}

    void OnMouseDown()
    {
        anim.SetTrigger("play");
        AddTouchForce();
        if (audioEffect != null) {
            if(audioEffect.clip != null) audioEffect.Play();
        }
        
        if (audioBalloon != null){
            if(audioBalloon.clip != null) audioBalloon.PlayDelayed(1f);
        }
    }

    void AddInitialForce()
    {
        // The initial drift is 0.2 on x in a random direction; a touch changes it to 0.5 on x and
        // -0.5 on z.
        force.force = new Vector3(GetRandomSignal() * 0.2f, 0, 0);
    }

    void AddTouchForce()
    {
        force.force = new Vector3(GetRandomSignal() * 0.5f, 0, -0.5f);
    }

    int GetRandomSignal()
    {
        // Random.Range(0,2) returns 0 or 1, so the result is only -1 or 1.
        switch (Random.Range(0,2))
        {
            case 0: return -1;
            case 1: return 1;
            default: return 0;
        }
    }

    void SetTextureLetter()
    {
        LoadClip();
        LoadClipEffect();

        letterFront.material.mainTexture = GetTexture();
    }

    Texture GetTexture()
    {
        string regionExtension = "";

        // Only IsMXCX adds a suffix, so "b" there loads
        // "activity_trace_letter_cursive_fill_lowercase_b_mx"; other regions use the plain name.
        if (DataController.instance.IsMXCX())
        {
            regionExtension = "_mx";
        }
        else
        {
            regionExtension = "";
        }

        return ABManager.GetInstance().GetAsset<Texture>("activity_trace_letter_cursive_fill_lowercase_" + letter + regionExtension);
    }

    void LoadClip()
    {
        if (audioBalloon != null) {
            //find clip
            if (exp == null)
            {
                exp = new Experience();
            }
            
            // Consonants use the phonetic alphabet clip for the string ReviewConsonantString
            // returns, and other letters use the teacher letter clip. The Experience is created
            // once and reused.
            if (exp.IsAConsonant(letter))
            {
                audioBalloon.clip = exp.GetAudioClipAlphabetPhonetic(exp.ReviewConsonantString(letter));
            }
            else
            {
                audioBalloon.clip = exp.GetAudioClipTeacherLetter(letter);
            }

            if (audioBalloon.clip == null) Debug.LogError("<balloon> - Not clip letter in balloon " + letter);
        }
    }

    void LoadClipEffect()
    {
        if (audioEffect != null){
            // Picks balloon_1, balloon_2 or balloon_3, since the integer upper bound is excluded.
            audioEffect.clip = Resources.Load<AudioClip>("Sounds/CX/Covers/balloon_" + UnityEngine.Random.Range(1,4));
            if (audioEffect.clip == null) Debug.LogError("<balloon> - Not clip balloon effect");
            
        }
    }
}
