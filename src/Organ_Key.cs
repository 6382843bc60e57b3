/*
 * Animates one organ key as a damped spring on its local Y axis. FixedUpdate pulls the key toward
 * its rest height, or toward key_h below it while the mouse is held. A press plays the first
 * AudioSource unless that source is already playing.
 */
using UnityEngine;

public class Organ_Key : Experience {

    public float Ks = 0.4f;
    public float Kd = 0.1f;
    public float KsP = 0.8f;

    private float key_h = 0.02f;
    private float v = 0;
    private float P = 0f;
    private bool pressed = false;
    private Vector3 sp;

    // Use this for initialization
    void Start () {
        sounds = GetComponents<AudioSource>();
        // The rest position is recorded once, and every later step is measured against it.
        sp = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
    }
    
    void FixedUpdate () {
        v *= 1f - Kd;
        P = transform.localPosition.y + v * Time.fixedDeltaTime;
        if(pressed) {
            P += ((sp.y - key_h) - P) * KsP;
        } else {
            P += (sp.y - P) * Ks;
        }
        // Velocity comes from the actual change in height, so the spring pull carries into the
        // next step. Example: the key rests at sp.y = 0 with v = 0 and is pressed, so P = 0 +
        // (−0.02 − 0) × 0.8 = −0.016.
        v = (P - transform.localPosition.y) / Time.fixedDeltaTime;
        transform.localPosition = new Vector3(sp.x, P, sp.z);
    }
    
    void OnMouseDown() {
        pressed = true;
        if(!sounds[0].isPlaying) {
            sounds[0].Play();
        }
    }

    void OnMouseUp() {
        pressed = false;
    }
}
