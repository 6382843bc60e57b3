/*
 * On Start, looks up its SoundsHandler and sets the rainbow_beto_env clip as this object's
 * environment audio.
 */
using UnityEngine;

public class Rainbow_Beto : Letter
{
    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioEnv();
    }

    void SetAudioEnv()
    {
        SetAudioEnvironmenByClip(gameObject, soundsHandler.GetComponent<SoundsHandler>().GetSound("rainbow_beto_env"));
    }
}
