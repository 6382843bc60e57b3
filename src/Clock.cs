/*
 * Runs an alarm clock. Start loops the ring sound, shakes the object every 0.02 seconds, lowers
 * the volume after a pause and schedules a shutoff after alarm_duration seconds. A click, a
 * TurnOff call or the timer all lead to turnOffAlarm. It stops every coroutine, plays the switch
 * sound, fires customEvent and then removes this component, leaving the object and its AudioSource
 * in place.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;


public class Clock : Turnoffable
{
    public AudioClip sfxRing;
    public AudioClip sfxSwitch;
    public UnityEvent customEvent;

    public float alarm_duration = 10;
    public float decreaseVolumeAtSeconds = 3;
    public float decreaseVolumeDuration = 3;
    AudioSource _audioSource;

    float _alarmDuration;
    float _initRingVolume;
    float _decreaseVolumeDuration;


    // Start is called before the first frame update
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _audioSource.clip = sfxRing;
        _audioSource.loop = true;
        _audioSource.Play();
        _initRingVolume = _audioSource.volume;
        // Three coroutines run side by side and share the same AudioSource.
        StartCoroutine(Vibrate());
        StartCoroutine(alarmTimming());
        StartCoroutine(soundControl());
    }

    IEnumerator Vibrate()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.02f);
            // Resetting to identity before each Rotate keeps the shake at a fresh angle instead of
            // letting angles add up.
            transform.rotation = Quaternion.identity;
            // With int arguments Random.Range excludes the maximum, so the angle is a whole number
            // from -8 to 7 degrees.
            float _angle = UnityEngine.Random.Range(-8, 8);
            transform.Rotate(0, 0, _angle);
        }
    }

    private void OnMouseDown()
    {
        turnOffAlarm();
    }

    public override void TurnOff()
    {
        turnOffAlarm();
    }

    void turnOffAlarm()
    {
        // Stopping coroutines first keeps soundControl from changing the volume further and
        // alarmTimming from calling this method again.
        StopAllCoroutines();

        transform.rotation = Quaternion.identity;
        _audioSource.loop = false;
        _audioSource.Stop();
        _audioSource.clip = sfxSwitch;
        _audioSource.Play();
        customEvent.Invoke();

        // Only this component is destroyed, so the switch sound keeps playing on the AudioSource.
        Destroy(this);
    }

    IEnumerator soundControl()
    {
        yield return new WaitForSeconds(decreaseVolumeAtSeconds);
        // The volume falls linearly, by half the initial volume per decreaseVolumeDuration, until
        // it reaches a quarter. For example, with initial volume 1 and duration 3, it is 0.5 after
        // 3 seconds and the loop exits near 0.25, about 4.5 seconds into the fade.
        while(_audioSource.volume > _initRingVolume / 4)
        {
            yield return null;
            _decreaseVolumeDuration += Time.deltaTime;
            _audioSource.volume = _initRingVolume - (_initRingVolume / 2) * (_decreaseVolumeDuration / decreaseVolumeDuration);
        }
    }

    IEnumerator alarmTimming()
    {
        yield return new WaitForSeconds(alarm_duration);
        turnOffAlarm();
    }
}
