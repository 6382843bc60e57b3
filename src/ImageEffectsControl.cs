/*
 * Each frame ties the screen overlay intensity to the day light and the saturation to the night
 * light. The overlay fades linearly to zero as the day light reaches endDayLightRefIntensity.
 * Saturation equals its starting value when the night light is at initNightLightRefIntensity and
 * rises to 1 as that light dims to zero.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
public class ImageEffectsControl : MonoBehaviour
{
    public Light dayLightControl;
    public Light nightLightControl;
    ScreenOverlay _screenOverlay;
    ColorCorrectionCurves _colorCorrectionCurves;

    public float endDayLightRefIntensity;
    public float initNightLightRefIntensity;
    float _initIntensity;
    float _saturationDiff;


    // Start is called before the first frame update
    void Start()
    {
        _screenOverlay = GetComponent<ScreenOverlay>();
        _colorCorrectionCurves = GetComponent<ColorCorrectionCurves>();
        _initIntensity = _screenOverlay.intensity;
        _saturationDiff = (1 - _colorCorrectionCurves.saturation);
    }

    // Update is called once per frame
    void Update()
    {
        // For example, a starting intensity of 0.8 with the day light at half its reference gives
        // 0.4.
        _screenOverlay.intensity = _initIntensity - _initIntensity * (dayLightControl.intensity / endDayLightRefIntensity);
        _colorCorrectionCurves.saturation = 1 - (nightLightControl.intensity / initNightLightRefIntensity) * _saturationDiff;
    }
}
