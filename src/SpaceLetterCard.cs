/*
 * A UI letter card that pops in from zero scale after a random delay. fill swaps its outline
 * sprite for the filled one, and once to_fall counts down to zero the card drops with increasing
 * speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaceLetterCard : MonoBehaviour {
    public Sprite filled_image;
    public Sprite outline_image;
    public char letter;

    private bool falling;
    public float to_fall;
    public float scaler = 1;
    private float v;
    private float wsize;
    public float G = 9.8f;

    public void fill()
    {
        GetComponent<UnityEngine.UI.Image>().overrideSprite = filled_image;
    }
	// Use this for initialization
	void Start () {
        scaler = 1;
        transform.localScale = new Vector3(0, 0, 0);
        // The float range is inclusive, so growth waits between 0 and Tr seconds.
        wsize = Random.Range(0, Tr);
        GetComponent<UnityEngine.UI.Image>().overrideSprite = outline_image;
	}

    private float sv;

    public float Sk = 0.3f;
    public float Sd = 0.1f;
    public float Tr = 1.1f;



    private float P;

	void FixedUpdate ()
    {
        if (wsize > 0)
        {
            wsize -= Time.fixedDeltaTime;
        }
        else
        {
            // The velocity is damped by Sd and the scale stepped. Then Sk of the gap to scaler is
            // closed and the velocity re-derived, so the scale overshoots slightly before settling
            // at scaler.
            sv *= (1 - Sd);
            P = transform.localScale.x + Time.fixedDeltaTime * sv;
            P = P + (scaler - P) * Sk;
            sv = (P - transform.localScale.x) / Time.fixedDeltaTime;
            transform.localScale = new Vector3(P, P, P);
        }

        if (to_fall > 0)
        {
            to_fall -= Time.deltaTime;
            if (to_fall <= 0)
            {
                falling = true;
            }
        }
        if (falling)
        {
            // v starts at 0 and grows by G each second, so after one second of falling the card
            // moves down at about 9.8 units per second.
            transform.position = transform.position + new Vector3(0, -v * Time.fixedDeltaTime, 0);
            v = v + Time.fixedDeltaTime * G;
        }
	}
}
