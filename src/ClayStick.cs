/*
 * A coloured clay stick that says its colour name, stretches and emits particles when tapped. Set
 * must run first: it saves the resting scale, applies the colour, loads the colour clip and
 * creates a highlight particle as a child. Taps do nothing until interactable is true.
 */
using UnityEngine;

public class ClayStick : MonoBehaviour
{
    public string slugId;
    private AudioSource m_audioSource;
    private Vector3 initialScale;
    private ParticleSystem psTouch;
    public bool interactable;

    private void Awake()
    {
        m_audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void Set(UICalbenixTutorialModeling script, UICalbenixItemObjectColor itemObj)
    {
        interactable = false;
        initialScale = this.transform.localScale;
        this.slugId = itemObj.slugColor;
        this.GetComponent<MeshRenderer>().material.color = (Color)itemObj.color;
        m_audioSource.clip = script.mainScript.soundsVfs.Get<AudioClip>(slugId, true);
        var psTouchGo = script.mainScript.vfs.Get<GameObject>("Prefabs/particles/clayHighlight", true) as GameObject;
        psTouch = Instantiate(psTouchGo.GetComponent<ParticleSystem>(), transform);
    }

    public void OnMouseDown()
    {
        if (!interactable)
            return;
        Animate();
    }

    public float Animate()
    {
        // Stretches 0.3 along Y over 0.4 s and back only when the clip is not already playing. It
        // returns the clip length either way so callers can wait for it.
        if (!m_audioSource.isPlaying)
        {
            LeanTween.scaleY(this.gameObject, initialScale.y + 0.3f, 0.4f).setEaseInOutSine().setLoopPingPong(1).setOnComplete(Restore);
            psTouch.Play();
            m_audioSource.Play();
        }
        return m_audioSource.clip.length;
    }

    void Restore()
    {
        // Sets the exact saved scale after the tween, removing any small drift.
        transform.localScale = initialScale;
    }
}
