using UnityEngine;

/// <summary>
/// Ducks the background music to a share of its starting volume while a cube is tracked or a
/// challenge runs, and raises it back afterwards.
/// </summary>
public class PleIQProgressiveBackgroundMusic : MonoBehaviour
{
    //===================== Variables =========================//

    /* Porcentaje de cambio en el volumen de background en challenges */
    public float CHANGE_PERCENTAGE = 40f;
    private AudioSource audioBackground;
    private float initVolume;
    private float minLimitVolume;

    /* Variables de estado en ciclo de animacion */
    bool down = true;
    bool up = false;

    //======================== Métodos =========================//
    void Start()
    {
        audioBackground = gameObject.GetComponent<AudioSource>();
        initVolume = audioBackground.volume;
        // With the default 40 and a starting volume of 0.5, the floor is 40 * 0.5 / 100 = 0.2.
        minLimitVolume = (CHANGE_PERCENTAGE * initVolume) / 100.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (WelveLorInfo.instance.SOUND_BACKGROUND_APP)
        {
            
            // Only one of down/up is true at a time, so the volume keeps moving one way until it
            // crosses its limit and the direction flips.
            if (PleIQTrackableEventHandler.isTracking || ChallengeController.instance.challengeInitiated)
            {
                if (down) DownVolumen();
            }
            else
            {
                if (up) UpVolumen();
            }
        }
    }

    //====================== Nuevos Métodos ======================//

    /// <summary>
    /// Disminuye el volumen
    /// </summary>
    void DownVolumen() {
        if (audioBackground.volume >= minLimitVolume)
        {
            // Steps by 0.01 each frame, so the fade takes more time when the frame rate is lower.
            audioBackground.volume -= 0.01f;
        }
        else {
            down = false;
            up = true;
        }
     }

    /// <summary>
    /// Aumenta el volumen
    /// </summary>
    void UpVolumen() {
        // The check runs before the step, so the volume can end up to 0.01 above the starting
        // level before up is cleared.
        if (audioBackground.volume <= initVolume) {
            audioBackground.volume += 0.01f;
        }
        else
        {
            up = false;
            down = true;
        }
    }
}
