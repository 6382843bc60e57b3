/*
 * Drives the gradient of the GradientSkyCamera on this object, either set at once or moved over a
 * duration toward a target gradient. A transition changes only the first and last color keys,
 * toward the target's first and last colors, and starting a new one stops the one running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Talteto;

[RequireComponent(typeof(GradientSkyCamera))]
public class CameraGradientUtils : MonoBehaviour {

    GradientSkyCamera gradientSkyCamera;
    private IEnumerator gradientUpdate;

    void Awake() {
        gradientSkyCamera = GetComponent<GradientSkyCamera>();
    }

    public void UpdateGradient(Gradient gradient, float duration) {
        if (gradientUpdate != null) StopCoroutine(gradientUpdate);
        gradientUpdate = BackgroundGradientTransition(gradient, duration);
        StartCoroutine(gradientUpdate);
    }


    IEnumerator BackgroundGradientTransition(Gradient toGradient, float duration)
    {
        float interpolator = 0;

        // Only the end colors are read; any middle keys of the target are ignored and the camera's
        // middle keys stay as they are.
        Color toGradientColor1 = toGradient.colorKeys[0].color;
        Color toGradientColor2 = toGradient.colorKeys[toGradient.colorKeys.Length - 1].color;

        Gradient gradient = gradientSkyCamera.gradient;

        GradientColorKey[] colorKeys = gradient.colorKeys;
        GradientColorKey color1 = colorKeys[0], color2 = colorKeys[colorKeys.Length - 1];

        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / duration;
            // Lerping from the already-moved color with a growing interpolator speeds the
            // approach, and the last frame, with the interpolator at 1 or more, lands exactly on
            // the target.
            color1.color = Color.Lerp(color1.color, toGradientColor1, interpolator);
            color2.color = Color.Lerp(color2.color, toGradientColor2, interpolator);

            colorKeys[0] = color1;
            colorKeys[colorKeys.Length - 1] = color2;

            // Gradient.colorKeys returns a copy, so the edited array has to be assigned back to
            // take effect.
            gradient.colorKeys = colorKeys;
            gradientSkyCamera.gradient = gradient;
            yield return null;
        }

    }

    public void SetCameraGradient(Gradient gradient)
    {
        gradientSkyCamera.gradient = gradient;
    }
}
