/*
 * Moves a transform's local position randomly around the position it had when enabled, for as long
 * as shakeDuration stays positive, and then puts it back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

    public Transform camTransform;
    public float shakeDuration;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    private Vector3 originalPos;

    void Awake() {

        if (camTransform == null)
            camTransform = GetComponent(typeof(Transform)) as Transform;

    }

    void OnEnable() {

        originalPos = camTransform.localPosition;
    }

    void Update() {

        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // The countdown is scaled by decreaseFactor: at 2.0, a shakeDuration of 1 runs out
            // after 0.5 seconds.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }

}
