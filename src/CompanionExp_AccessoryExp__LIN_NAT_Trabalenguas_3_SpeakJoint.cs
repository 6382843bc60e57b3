/*
 * Opens a mouth joint in time with an audio clip. VoiceSeq turns the clip's samples into a
 * peak-normalised amplitude envelope once its data is loaded. SpeakJoint.LateUpdate reads that
 * envelope at the clip's playback time, smooths it, and adds the result as an angle on one Euler
 * axis of the joint. A clip swapped in through LoadVoiceSeq, or set directly on the AudioSource,
 * gets a fresh VoiceSeq on the next LateUpdate.
 */
using UnityEngine;

public class SpeakJoint : Experience {
    public AudioSource audioToSpeak;
    public SkinnedMeshRenderer rendererCompanion;
    public GameObject joint;
    public int axis_index = 2;
    public float angle_open = 10.0f;
    public float angle_closed = 0.0f;
    public float time_offset = 0.0f;
    public bool always_active = true;
    public int blur = 5;
    public float mul = 1.0f; // 数字が大きくなるほど口が大きく開く
    public float blend = 0.5f;
    public bool inverse = false;
    float vv = 0;
    public Vector3 start_angle = Vector3.zero;

    void Start()
    {
        // Rest pose that every computed angle is added to.
        start_angle = joint.transform.localRotation.eulerAngles;
    }

    VoiceSeq current_voice = null;
    public void PlayVoiceSeq(VoiceSeq vs)
    {
        audioToSpeak.clip = vs.clip;
        SetAudioMixer(audioToSpeak, "Challenges", "Voice");
        audioToSpeak.Play();
        current_voice = vs;
    }

    public void PlayVoiceSeqLoaded()
    {
        SetAudioMixer(audioToSpeak, "Challenges", "Voice");
        audioToSpeak.Play();
    }

    public void LoadVoiceSeq(VoiceSeq vs)
    {
        audioToSpeak.clip = vs.clip;
    }

    void LateUpdate()
    {
        float v = 0;
        if (audioToSpeak != null && audioToSpeak.clip != null)
        {
            // Rebuilds the envelope whenever the source's clip no longer matches; this is how
            // PlayVoiceSeqLoaded gets one.
            if (current_voice == null || current_voice.clip != audioToSpeak.clip)
            {
                current_voice = new VoiceSeq(audioToSpeak.clip);
                SetAudioMixer(audioToSpeak, "Challenges", "Voice");
            }
        }
        if (current_voice != null && audioToSpeak != null)
        {
            v = current_voice.GetValue(audioToSpeak.time + time_offset) * mul;
            if (inverse) v = 1.0f - v;
        }
        if (float.IsNaN(v) || float.IsInfinity(v))
            v = 0.0f;
        if (audioToSpeak == null || !audioToSpeak.isPlaying) {
            v = 0;
        }
        // Eases vv toward v each frame; with blend 0.5, going from 0 to 1 reads 0.5, then 0.75.
        vv = Mathf.Lerp(vv, v, blend);
        vv = Mathf.Clamp(vv, 0.0f, 1.0f);

        if (vv > 0.001f || (audioToSpeak != null && audioToSpeak.isPlaying) || always_active) {
            Vector3 angle = new Vector3(start_angle.x, start_angle.y, start_angle.z);
            // axis_index 0, 1 and 2 select x, y and z; angle_open 10 with vv 0.5 adds 5 degrees
            // plus angle_closed.
            angle[axis_index] += angle_open * vv + angle_closed;
            joint.transform.localRotation = Quaternion.Euler(angle);
        }
    }
}

public class VoiceSeq {
    public AudioClip clip = null;
    // 正規化された振幅のサンプル列
    float[] animation;
    public bool loaded;
    public VoiceSeq(AudioClip ac) {
        clip = ac;
        loaded = false;
    }

    public float GetValue(float time) {
        // Until the clip reports Loaded, returns 0 and tries again on the next call.
        if(!loaded) {
            if (clip != null)
            {
                if (clip.loadState == AudioDataLoadState.Loaded)
                {
                    loaded = true;
                    float[] samples = new float[clip.samples * clip.channels];
                    clip.GetData(samples, 0);
                    animation = new float[clip.samples * clip.channels];
                    float max = 0;
                    for (int i = 0; i < samples.Length; i++)
                    {
                        animation[i] = Mathf.Abs(samples[i]);
                        max = Mathf.Max(max, animation[i]);
                    }
                    // A silent clip keeps an all-zero envelope instead of dividing by zero.
                    if (max > 0)
                    {
                        for (int i = 0; i < animation.Length; i++)
                        {
                            animation[i] /= max;
                        }
                    }
                }
            }
            else {
                Debug.LogError("<companion><voiceseq> - Clip NULL");
            }
        }
        if(loaded) {
            // 線形補間でサンプル値を取る
            float fs = time * clip.frequency;
            // Wraps past the end of the envelope. At 44100 Hz, time 0.00001 gives fs 0.441, which
            // lerps 44 percent of the way from sample 0 to sample 1.
            int s0 = (int)fs % animation.Length;
            int s1 = (s0 + 1) % animation.Length;
            float ls = fs - s0;
            return Mathf.Lerp(animation[s0],animation[s1],ls);
        }
        return 0;
    }
}
