/*
 * Gives a 3D object a tap sound, a springy grow-in and shrink-out, and a tap callback; the owner
 * sets audio and cb, and sets to_destroy to retire the object.
 */
using UnityEngine;

public class CharTouchSound: MonoBehaviour
{
    AudioSource aso;
    public AudioClip audio;

    public bool to_destroy;

    float ss;
    float s = 0;
    float v = 0;

    float wt;

    public delegate void VoidCB();
    public VoidCB cb;

    float tg = 1.0f;
    float p = 1;

    void Start()
    {
        // Random delay of up to 0.2 seconds before the grow-in begins.
        wt = Random.Range(0.0f,0.2f);

        // OnMouseDown needs a collider, so a sphere is added when none exists.
        if(gameObject.GetComponent<Collider>() == null)
        {
            SphereCollider c = gameObject.AddComponent<SphereCollider>();
            c.radius = 0.5f;
        }

        aso = gameObject.AddComponent<AudioSource>();
        aso.playOnAwake = false;
        aso.clip = audio;

        ss = transform.localScale.x;

        transform.localScale = new Vector3(s*ss, s*ss, s*ss);
    }

    void OnMouseDown()
    {
        Debug.Log("<chartouchsound> Touched");
        if(audio != null)
        {
            aso.Play();
        }
        // A tap kicks the scale speed upward for a bounce, but only while the speed is under 1.1,
        // so repeated taps do not pile up.
        if(v < 1.1f)
        {
            v += 4.0f;
        }

        if(cb != null)
        {
            cb();
        }
    }

    void FixedUpdate()
    {
        if(wt > 0)
        {
            wt -= Time.fixedDeltaTime;
            return;
        }

        // Each fixed step damps speed by 10% and closes 10% of the gap to tg; with to_destroy set,
        // the target becomes 0 and the object is destroyed once its scale is 0.001 or less.
        v *= 0.9f;
        float a =(s + v*Time.fixedDeltaTime);
    
        p = tg-a;

        a += p*0.1f;
        v = (a-s)/Time.fixedDeltaTime;
        s = a;

        transform.localScale = new Vector3(s*ss, s*ss, s*ss);

        if(to_destroy)
        {
            tg = 0;
            if(s <= 0.001f)
            Destroy(gameObject);
        }
    }
}
