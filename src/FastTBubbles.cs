/*
 * Blinks an Image by fading its alpha. During a random-length talking period it fades in at
 * flash_vel per second. When the period ends it fades out to zero, then talking flips and a new
 * random period starts, so talking and silent periods alternate.
 */
using UnityEngine;
using UnityEngine.UI;

public class FastTBubbles : MonoBehaviour
{
    public float min_time = 1;
    public float max_time = 2;
    public float flash_vel;

    bool talking;
    float stime;

    Image im;

    float a;

    void SetA(float a)
    {
        im.color = new Color(im.color.r, im.color.g, im.color.b, a);
    }

    // Start is called before the first frame update
    void Start()
    {
        im = GetComponent<Image>();
        SetA(a);
    }

    // Update is called once per frame
    void Update()
    {
        
        // Talking only toggles once alpha is back at 0; with flash_vel 2, fading from full takes
        // half a second before the next period begins.
        if(stime <= 0)
        {
            if (a <= 0)
            {
                talking = !talking;
                stime = UnityEngine.Random.Range(min_time, max_time);
            }
            else
            {
                a = Mathf.Max(0, a - Time.deltaTime * flash_vel);
                SetA(a);
            }
        }
        else
        {
            if (talking && a <= 1)
            {
                a = Mathf.Min(1, a + Time.deltaTime * flash_vel);
                SetA(a);
            }

            stime -= Time.deltaTime;
        }

    }
}
