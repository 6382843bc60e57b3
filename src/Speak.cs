/*
 * Moves a mouth blend shape, from 0 to 100, in time with a VoiceSeq envelope of the playing clip,
 * on one renderer and optionally a second.
 */
using UnityEngine;

public class Speak : Experience {
    public AudioSource audioToSpeak;
    public SkinnedMeshRenderer rendererCompanion;
    public SkinnedMeshRenderer rendererCompanion2;
    public int blend_shape_id;
    public int blend_shape_id_2;
    public int blur = 5;
    public float mul = 1.0f; // 数字が大きくなるほど口が大きく開く
    public float blend = 0.5f;
    public float default_value = 20.0f;
    public bool inverse = false;
    float vv = 0;

    VoiceSeq current_voice = null;
    /// <summary>
    /// Null sequences or clips are logged and ignored, leaving the current clip and envelope in
    /// place.
    /// </summary>
    public void PlayVoiceSeq(VoiceSeq vs, bool inLoop = false)
    {
        if (vs != null)
        {
            if (vs.clip != null)
            {
                audioToSpeak.clip = vs.clip;
                audioToSpeak.loop = inLoop;
                SetAudioMixer(audioToSpeak, "Challenges", "Voice");
                audioToSpeak.Play();
                current_voice = vs;
            }
            else
            {
                Debug.LogError("<sound><companion> - Clip NULL");
            }
        }
        else { Debug.LogError("<sound><companion> - Voice Sequence NULL"); }
    }

    public void StopVoiceSeq()
    {
        audioToSpeak.Stop();
    }

    void LateUpdate()
    {
        float v = 0;
        if (current_voice != null && audioToSpeak != null)
        {
            // The 0..1 envelope is scaled to the blend shape range 0..100 before mul; inverse
            // turns loud sound into low weight.
            v = current_voice.GetValue(audioToSpeak.time) * 100 * mul;
            if (inverse) v = 100 - v;
        }
        if (audioToSpeak == null || !audioToSpeak.isPlaying) {
            // While stopped, the weight settles at default_value, 20 unless changed, rather than
            // at 0.
            v = default_value;
        }
        // vv is eased but not clamped; only the written weight is clamped, so vv can rest above
        // 100 after a loud peak.
        vv = Mathf.Lerp(vv, v, blend);
        rendererCompanion.SetBlendShapeWeight(blend_shape_id, Mathf.Clamp(vv, 0.0f, 100.0f));
        if (rendererCompanion2)
        {
            rendererCompanion2.SetBlendShapeWeight(blend_shape_id_2, Mathf.Clamp(vv, 0.0f, 100.0f));
        }
    }
}
