/*
 * Fades bloom in by lowering a BloomOptimized threshold toward 0, and fades it out by raising it
 * to 1.5, running one fade at a time. Start creates both enumerators. Each Animate call then stops
 * both stored instances before storing and starting a fresh one, so two fades never fight over the
 * threshold. A completed fade-out disables this component.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class BloomControl : MonoBehaviour
{
    public BloomOptimized _bloom;
    public float timeout = 1f;

    /// <summary>
    /// Each running enumerator is kept in a field, so StopCoroutine can stop that same instance.
    /// </summary>
    IEnumerator _bloomingIN;
    IEnumerator _bloomingOUT;
    // Start is called before the first frame update
    void Start()
    {
        if (_bloom == null)
        {
            _bloom = GetComponent<BloomOptimized>();
        }

        _bloomingIN = bloomIn();
        _bloomingOUT = bloomOut();
    }
    public void AnimateBloomIn()
    {
        StopCoroutine(_bloomingOUT);
        StopCoroutine(_bloomingIN);
        _bloomingIN = bloomIn();
        StartCoroutine(_bloomingIN);
    }

    public void AnimateBloomOut()
    {
        StopCoroutine(_bloomingIN);
        StopCoroutine(_bloomingOUT);
        _bloomingOUT = bloomOut();
        StartCoroutine(_bloomingOUT);
    }

    IEnumerator bloomIn()
    {
        while(_bloom.threshold > 0) { 
            // The threshold moves one unit per timeout seconds. For example, with timeout 1 at 60
            // fps it drops about 0.0167 per frame. The value is not clamped, so it can end
            // slightly below 0.
            _bloom.threshold -= Time.deltaTime / timeout;
            yield return null;
        }
    }

    IEnumerator bloomOut()
    {
        // The fade-out climbs to 1.5, so with timeout 1 a full fade-out starting from 0 takes
        // about 1.5 seconds.
        while (_bloom.threshold < 1.5) { 
            _bloom.threshold += Time.deltaTime / timeout;
            yield return null;
        }

        this.enabled = false;

    }

    IEnumerator intensityIn(float intensity)
    {
        // Raises intensity toward the given value at the same one-unit-per-timeout rate as the
        // threshold fades.
        while (_bloom.intensity < intensity) { 
            _bloom.intensity += Time.deltaTime / timeout;
            yield return null;
        }
    }

    IEnumerator intensityOut()
    {
        while (_bloom.intensity > 0 )
        {
            _bloom.intensity -= Time.deltaTime / timeout;
            yield return null;
        }
    }
}
