using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rings that grow and fade out around an AudioButton while its clip plays. Each child graphic is
/// one ring; the rings start one after another, spread over one cycle.
/// </summary>
public class RadianceCircles : MonoBehaviour
{
    public float cycleTime = 1.5f;
    public float maxScale = 1.6f;

    Graphic[] circles;
    IEnumerator radiance;

    public void ShowCircles()
    {
        StopCircles();
        circles = GetComponentsInChildren<Graphic>(true);
        gameObject.SetActive(true);
        radiance = Radiate();
        StartCoroutine(radiance);
    }

    public void StopCircles()
    {
        if (radiance != null)
        {
            StopCoroutine(radiance);
            radiance = null;
        }
        gameObject.SetActive(false);
    }

    IEnumerator Radiate()
    {
        float t = 0;
        while (true)
        {
            t += Time.deltaTime;
            for (int i = 0; i < circles.Length; i++)
            {
                // Ring i runs cycleTime/count behind ring i-1: scale 1 to maxScale, alpha 1 to 0.
                float phase = Mathf.Repeat(t / cycleTime - (float)i / circles.Length, 1f);
                circles[i].transform.localScale = Vector3.one * Mathf.Lerp(1f, maxScale, phase);
                Color c = circles[i].color;
                c.a = 1f - phase;
                circles[i].color = c;
            }
            yield return null;
        }
    }
}
