using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class tagAnimBounce : MonoBehaviour
{
    Vector3 scale;
    Vector3 initialScale;

    void Start()
    {

        // Captured once in Start. Update writes the current scale every frame; springScale raises
        // it briefly and then restores this one.
        this.initialScale = gameObject.transform.localScale;
        this.scale = this.initialScale;

    }

    void Update()
    {
        
        gameObject.transform.localScale = scale;

    }

    void OnMouseDown()
    {

        StartCoroutine(springScale());

    }

    IEnumerator springScale()
    {

        scale = initialScale * 1.2f;

        this.gameObject.transform.localScale = scale;

        yield return new WaitForSeconds(0.3f);

        scale = initialScale;

    }

}
