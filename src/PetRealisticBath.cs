/*
 * Lets the player scrub a dirty pet clean by dragging over it while active is set. Each stroke
 * plays a wipe sound, shows bubbles and lowers petDirtPercent, which Start sets to 10.
 */
using UnityEngine;

public class PetRealisticBath : MonoBehaviour
{
    private PetRealistic m_petRealistic;
    private Vector2 lastTouchPos;
    private AudioSource m_audioSource;

    public bool active;
    public int petDirtPercent;

    private void Awake()
    {
        m_petRealistic = GetComponent<PetRealistic>();
        m_audioSource = gameObject.AddComponent<AudioSource>();
    }

    private void Start()
    {
        petDirtPercent = 10;
        m_audioSource.clip = Resources.Load<AudioClip>("Sounds/Effects/effect_glass_wip");
    }

    private void OnMouseDrag()
    {
        if (!active)
            return;

        if (petDirtPercent <= 0)
        {
            petDirtPercent = 0;
            return;
        }

        // Movement over 0.5 pixels between drag frames counts as a stroke. One point is removed
        // only when the wipe sound is idle, so ten separate strokes clean the pet.
        if (Vector2.Distance(lastTouchPos, Input.mousePosition) > 0.5f)
        {
            if (!m_audioSource.isPlaying)
            {
                petDirtPercent -= 1;
                m_audioSource.Play();
                // cleanMaterial false keeps the dirt material visible while bubbles play.
                m_petRealistic.PlayEffect(PetRealistic.PetEffect.Bubbles, false, true);
            }
        }
        else
        {
            if (m_audioSource.isPlaying)
            {
                // Holding still stops the wipe only after 0.5 s of playback, so short pauses do
                // not clip it.
                if(m_audioSource.time > 0.5f)
                    m_audioSource.Stop();
            }
        }

        lastTouchPos = Input.mousePosition;
    }
}
