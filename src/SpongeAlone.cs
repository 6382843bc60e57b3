/*
 * Makes sponges squash and rebound when touched. SpongeAlone plays a child particle system and
 * disturbs one SpongeAnim on itself, or, when compound is set, one per child that has a
 * MeshRenderer. Each SpongeAnim runs a damped spring on a scale multiplier that settles back to 1.
 */
using UnityEngine;

public class SpongeAlone : MonoBehaviour
{

    ParticleSystem ps;
    SpongeAnim[] sponges;
    public bool compound;
    void Start()
    {

        ps = transform.GetComponentInChildren<ParticleSystem>();

        if (!compound)
        {

            SpongeAnim se = gameObject.AddComponent<SpongeAnim>();
            sponges = new SpongeAnim[] { se };

        }
        else
        {

            // The children are counted first so the array is sized exactly for those with a
            // MeshRenderer.
            int children = 0;
            for (int i = 0; i < transform.childCount; i++)
                if (transform.GetChild(i).GetComponent<MeshRenderer>() != null)
                    children++;

            sponges = new SpongeAnim[children];
            int round = 0;
            for (int i = 0; i < transform.childCount; i++)
            {

                Transform child = transform.GetChild(i);

                if (child.GetComponent<MeshRenderer>() != null)
                {

                    sponges[round] = child.gameObject.AddComponent<SpongeAnim>();

                    round++;

                }

            }

        }
    }

    void OnMouseDown() { Touch(); }

    public void Touch()
    {
        ps.Play();
        float delay = 0;
        foreach (SpongeAnim sponge in sponges)
        {
            sponge.disturb(delay, Random.Range(0.3f, 0.5f));
            // The first sponge reacts at once, and each later one waits a random 0 to 1 second.
            delay = Random.Range(0f, 1f);
        }
    }
}

public class SpongeAnim : MonoBehaviour
{
    float X = 1;
    float V;

    public float Kd = 0.9f;
    public float Ks = 0.05f;
    public float reaction_time;
    public float disturb_amount;

    Vector3 target_sc;

    void Start() { target_sc = transform.localScale; }

    public void disturb(float t, float a)
    {
        reaction_time = t;
        disturb_amount = a;
    }

    void FixedUpdate()
    {
        // reaction_time starts at 0, so before any touch it ticks below zero once and adds the
        // zero disturb_amount.
        if (reaction_time >= 0)
        {
            reaction_time -= Time.fixedDeltaTime;
            if (reaction_time < 0)
            {
                X += disturb_amount;
                disturb_amount = 0;
            }
        }

        V *= (1 - Kd);

        // Each step damps the velocity by Kd, moves, then pulls 5% of the gap toward 1. Starting
        // from X=1.4 and V=0: F=1.4, then 1.38, so V becomes -0.02/dt.
        float F = X + (V * Time.fixedDeltaTime);
        F += (1 - F) * Ks;
        V = (F - X) / Time.fixedDeltaTime;
        X = F;
        transform.localScale = target_sc * X;
    }
}
