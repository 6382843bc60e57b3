using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class tagAnimBounce : MonoBehaviour
{
    Vector3 scale;
    Vector3 initialScale;

    void Start()
    {

        // Captured once in Start. Update writes this scale back every frame, so a scale set by
        // springScale holds for at most one frame.
        this.initialScale = gameObject.transform.localScale;

    }

    void Update()
    {
        
        gameObject.transform.localScale = initialScale;

    }

    void OnMouseDown()
    {

        StartCoroutine(springScale());

    }

    IEnumerator springScale()
    {

        scale += new Vector3(1.2f, 1.2f, 1.2f);

        this.gameObject.transform.localScale = scale;

        yield return new WaitForSeconds(0.3f);

    }

}
