/*
 * Gives the object a springy scale: FixedUpdate moves X toward targetScale with damping, a touch
 * adds velocity for a bounce, and Update eases the local scale toward X.
 */
using System;
using UnityEngine;

#pragma warning disable 414, 219, 168

public class InteractiveElement : MonoBehaviour {

    public float restScale = 1;
    private float targetScale = 1;

    public float damping = 0.1f;
    public float stiffness = 1;

    public float touchForce = 10;

    public bool handleMouseDown=false;

    public AudioSource audioSource;

    private float X = 0;
    private float V = 0;

    public Func<bool> onClick;

    void OnMouseDown() {
        if (handleMouseDown) 
            OnTouch();
    }

    public void Hide() {
        targetScale = 0;
    }

    public void Show() {
        targetScale = restScale;
    }


    void FixedUpdate() {
        V *= 1 - damping;
        var x = X + V * Time.fixedDeltaTime;
        // Each step pulls x a stiffness fraction of the way to the target; stiffness 1 lands on it
        // at once.
        x = x + ((targetScale-x) * stiffness);
        if (x < 0) x = 0;
        // Velocity is rebuilt from the actual move, so the pull and the clamp at zero feed into
        // the next step.
        V = (x - X) / Time.fixedDeltaTime;
        X = x;
    }

    void Start() {
        targetScale = restScale;
    }

    public void OnTouch() {
        Debug.Log("clicked!");
        // A handler returning false cancels the bounce and the sound.
        if (onClick != null && !onClick()) return;
        V += touchForce;
        if (audioSource) audioSource.Play();
    }

    void Update() {
        // Keeps 90 percent of X and 10 percent of the current scale each frame.
        transform.localScale = Vector3.Lerp(Vector3.one * X, transform.localScale, .1f);
    }
}
