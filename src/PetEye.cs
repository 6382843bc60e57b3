/*
 * Animates a pet's eyes: Init tints the eyelids and schedules the first blink two seconds out,
 * Update fires the "blink" trigger at random intervals while the "close" bool is false, and
 * CloseEyes/OpenEyes set that bool.
 */
using UnityEngine;

public class PetEye : MonoBehaviour
{
    public MeshRenderer[] eyeLids;

    Animator m_animator;
    float timeToBlink;

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public void Init(Color eyeLidColor)
    {
        timeToBlink = Time.time + 2;

        foreach (var eyeLid in eyeLids)
        {
            eyeLid.material.color = eyeLidColor;
        }
    }

    void Update()
    {
        //Can't blink while the eyes are closed
        if (m_animator.GetBool("close")) return;

        //Check if should blink
        if(timeToBlink < Time.time)
        {
            m_animator.SetTrigger("blink");
            // The int overload of Random.Range excludes its max, so the next blink comes 2, 3, 4
            // or 5 whole seconds later.
            timeToBlink = Time.time + Random.Range(2, 6);
        }
    }

    public void CloseEyes()
    {
        if (!m_animator.GetBool("close")) m_animator.SetBool("close", true);
    }

    public void OpenEyes()
    {
        if (m_animator.GetBool("close")) m_animator.SetBool("close", false);
    }
}
