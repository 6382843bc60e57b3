/*
 * Shows a UI Image on demand, then fades its alpha to zero over vanishTime seconds and hides it.
 * Start caches the Image and can hide it at once. Activate relies on that cached Image, so it must
 * run after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AppearVanish2D : MonoBehaviour
{
    public float vanishTime = 1;
    private Image _image;

    public bool hideOnStart = false;

    // Start is called before the first frame update
    void Start()
    {
        _image = GetComponent<Image>();
        if (!_image)
        {
            Debug.LogError("No Image component in object");
            return;
        }
        else
        {
            if (hideOnStart) _image.enabled = false;
        }
    }

    public void Activate ()
    {
        _image.enabled = true;

        // Stop all coroutines and start the function again.
        StopAllCoroutines();
        StartCoroutine(Vanish());
    }

    IEnumerator Vanish ()
    {
        float time = vanishTime;
        Color original = _image.color;
        Color temp = _image.color;

        while (time > 0)
        {
            // Alpha falls linearly from 1. With vanishTime 1, alpha is 0.75 once 0.25 s of frames
            // have passed.
            temp.a = time / vanishTime;
            _image.color = temp;
            time -= Time.deltaTime;
            yield return null;
        }

        // The colour is restored before the image is disabled, so the next Activate shows it at
        // its former alpha.
        _image.color = original;
        _image.enabled = false;

    }
}
