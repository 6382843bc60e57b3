/*
 * A floating letter balloon picks a random colour, rope and pop sound at start and loads the
 * letter's image and voice clip. It drifts sideways under a constant force. A click replaces that
 * force with a stronger push, plays the effect at once, plays the voice a second later and runs
 * the scale animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cover_JCS3_Balloon : MonoBehaviour {

    public string letter;

    public Renderer letterQuad;
    public Renderer balloon;

    public AnimateScaleUpDown anim;

    public AudioSource audioBalloon;
    public AudioSource audioEffect;

    private ConstantForce force;

    public List<GameObject> ropes;
    public List<Color> colors;

    // Auxiliares
    private Experience exp;

    private void Start() {
        SetColor();
        SetRope();
        SetSyllable("");
        LoadClip();
        LoadClipEffect();
        AddInitialForce();
    }

    public void SetSyllable(string s) {
        string directory = "/Images/";
        AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();

        Texture2D texture;
        string file = letter;
        if (!string.IsNullOrEmpty(letter)) {
            if (!DataController.instance.FromChile()){
                // Only "fa" gets the "_latam" image, and only when FromChile is false.
                if (letter == "fa"){
                    file += "_latam";
                }
            }
            texture = loader.bank.GetAsset<Texture2D>(directory+file);
        } else {
            texture = loader.bank.GetAsset<Texture2D>(directory+s);
        }

        letterQuad.material.mainTexture = texture;
    }

    void OnMouseDown() {
        AddTouchForce();

        if (audioEffect != null) {
            if (audioEffect.clip != null)
                audioEffect.Play();
        }

        if (audioBalloon != null) {
            if (audioBalloon.clip != null)
                audioBalloon.PlayDelayed(1.0f);
        }

        anim.PlayBothAnimations();
    }

    private void SetRope(){
        // Random.Range with ints excludes the count, so any rope can be chosen, but the list must
        // not be empty. The rope's parent is switched on too, so a rope inside an inactive holder
        // still shows.
        GameObject rope = ropes[Random.Range(0, ropes.Count)];
        rope.transform.parent.gameObject.SetActive(true);
        rope.SetActive(true);
    }

    private void SetColor(){
        Color c = colors[Random.Range(0, colors.Count)];
        balloon.material.color = c;
    }

    private void LoadClip(){
        if (audioBalloon != null) {
            if (exp == null)	exp = new Experience();

            // One-character letters use the alphabet clips: phonetic for consonants and the
            // teacher voice otherwise. Longer strings load "/Sounds/" plus the text.
            if (letter.Length == 1) {
                if (exp.IsAConsonant(letter)) {
                    audioBalloon.clip = exp.GetAudioClipAlphabetPhonetic(exp.ReviewConsonantString(letter));	
                } else {
                    audioBalloon.clip = exp.GetAudioClipTeacherLetter(letter);
                }
            } else {
                AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();
                audioBalloon.clip = loader.bank.GetAsset<AudioClip>("/Sounds/"+letter);
            }
        }
    }

    private void LoadClipEffect(){
        if (audioEffect != null) {
            // Range(1, 4) yields 1 to 3, choosing one of three balloon_N clips from Resources.
            audioEffect.clip = Resources.Load("Sounds/CX/Covers/balloon_"+Random.Range(1, 4)) as AudioClip;
            if (audioEffect.clip == null)
                Debug.LogError("<balloon> - Not clip balloon effect");
        }
    }

    private void AddInitialForce(){
        // Adding ConstantForce also brings a Rigidbody if none exists. The drift is ±0.1 on x.
        force = gameObject.AddComponent<ConstantForce>();
        force.force = new Vector3(GetRandomSignal() * 0.1f, 0f, 0f);
    }

    private void AddTouchForce(){
        // Replaces the drift rather than adding to it: ±0.5 on x and -0.5 on z.
        force.force = new Vector3(GetRandomSignal() * 0.5f, 0f, -0.5f);
    }

    private int GetRandomSignal() {
        // Returns -1 or 1 with equal odds; the default case is never reached.
        int rev = Random.Range(0, 2);
        switch (rev) {
            case 0:
                return -1;
            case 1:
                return 1;
            default:
                return 0;
        }
    }
}
