/*
 * Makes a sprite light that, after a random delay of up to 1 s, pulses its alpha between minValue
 * and its starting alpha and rocks about the z axis, both at rates scaled by speed. Both
 * coroutines are created once in Start, started by TurnOnLight and stopped by TurnOffLight, which
 * also deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DJMixerLight : MonoBehaviour
{
    public float multiplier = 1;
    public float speed = 1;
    public float maxRotation = 3;
    public float minValue = .1f;
    public float maxValue = .95f;


    SpriteRenderer image;
    bool turnOn = false;
    float valueToChange;
    Color color;

    IEnumerator lightOn, rotation;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<SpriteRenderer>();
        // The inspector value is replaced by the sprite's own alpha, which becomes the top of the
        // pulse.
        maxValue = image.color.a;

        color = image.color;
        // Created once; starting the same enumerator again after a stop carries on from its last
        // yield and does not rerun the delay.
        lightOn = TurnOnlightsDelayed();
        rotation = Rotate();
    }

    public void TurnOnLight(float speed)
    {
        gameObject.SetActive(true);
        // Activates first and runs Start when it has not run, so the light can be turned on before
        // Unity starts it.
        if (image == null)
            Start();
        this.speed = speed;

        StartCoroutine(lightOn);
        StartCoroutine(rotation);
    }

    IEnumerator TurnOnlightsDelayed()
    {
        float delay = UnityEngine.Random.Range(0f, 1f);
        while (delay > 0)
        {
            delay -= Time.deltaTime;
            yield return null;
        }

        while (true)
        {
            // Signed step: positive while brightening, negative while dimming.
            valueToChange = Time.deltaTime * multiplier * speed * (turnOn ? 1 : -1);

            if (image.color.a < maxValue || !turnOn)
            {
                color.a += valueToChange;
                image.color = color;
            }

            // Direction flips at the bounds, so with 0.1 and 0.95 the alpha bounces between them.
            if (image.color.a >= maxValue)
                turnOn = false;
            else if (image.color.a <= minValue)
                turnOn = true;

            yield return null;
        }
    }

    Transform t;
    IEnumerator Rotate()
    {
        float rotationSide = UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f ? maxRotation : -maxRotation;
        float rotated = 0;

        t = transform;

        while (true) {
         
            // rotated counts degrees turned since the last flip, so the sprite swings between its
            // start angle and maxRotation to one side, for example 0 to 3 degrees, not evenly
            // around the start.
            rotated += 1 * rotationSide * Time.deltaTime * speed;
            
            t.Rotate(new Vector3(0, 0, 1 * rotationSide * Time.deltaTime * speed));

            if ((rotationSide > 0 && rotated > rotationSide) || (rotationSide < 0 && rotated < rotationSide))
            {
                rotationSide = -rotationSide;
                rotated = 0;
            }

            yield return null;
        }

    }

    public void TurnOffLight()
    {
        if (lightOn != null)
            StopCoroutine(lightOn);

        if(rotation != null)
            StopCoroutine(rotation);

        gameObject.SetActive(false);
    }

    
}
