/*
 * When pressed, the object bounces to 110% of its scale and, if a water particle system is set,
 * its emission rises to 50 per second. Releasing restores both.
 */
using UnityEngine;
using UnityEngine.UI;

public class Seq_interaction : MonoBehaviour
{
    private Vector3 initialScale;
    public ParticleSystem particleWater;
    private ParticleSystem.EmissionModule emissionModule;
    private float initialRateOverTime;

    private void Awake()
    {
        initialScale = transform.localScale;
        if (particleWater != null)
        {
            emissionModule = particleWater.emission;
            // Stores the starting constant rate so release can restore it.
            initialRateOverTime = particleWater.emission.rateOverTime.constant;
        }
    }

    public void OnMouseDown()
    {
        Debug.Log("click" + transform.name);
        LeanTween.scale(gameObject, initialScale * 1.1f, .5f).setEase(LeanTweenType.easeOutElastic);
        if (particleWater != null)
        {
            emissionModule.rateOverTime = 50;
        }
    }

    public void OnMouseUp()
    {
        LeanTween.scale(gameObject, initialScale, .5f).setEase(LeanTweenType.easeOutElastic);
        if (particleWater != null)
        {
            emissionModule.rateOverTime = initialRateOverTime;
        }
    }
}
