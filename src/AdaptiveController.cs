/*
 * Keeps one persistent set of counters and a mode flag, plus an audio source to play. The first
 * instance to run Start becomes the static instance and survives scene loads; later copies destroy
 * themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdaptiveController : MonoBehaviour
{
    #region VARIABLES

    public static AdaptiveController instance;

    #region ELEMENTAL

    [Header("ELEMENTAL")]
    public int MAA = 2;

    public int RA = 2;
    public bool SR_MODE = false;
    public int SR_CA = 0;
    public int SR_NCA = 2;

    [Header("AUDIO")]
    public AudioSource SR_AUDIO_ERROR;

    #endregion ELEMENTAL

    #endregion VARIABLES

    #region FUNCTIONS

    private void Start()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void InitializeParameters()
    {
        // These defaults match the field initializers, so keep both in sync.
        MAA = 2;
        RA = 2;
        SR_MODE = false;
        SR_CA = 0;
        SR_NCA = 2;
    }

    public void PlayAudioBeginSR()
    {
        // SR_AUDIO_ERROR must be assigned in the Inspector before this is called.
        SR_AUDIO_ERROR.Play();
    }

    #endregion FUNCTIONS
}
