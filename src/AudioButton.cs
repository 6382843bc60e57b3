/*
 * A UI button that plays a stretch of its clip from a random offset, fades the volume out, and
 * meanwhile pulses its scale and shows radiance circles. A click starts playback and the pulse
 * only when no stretch is playing, and the pulse turns off raycasts until it ends. Pointer down
 * and up grow and shrink the button through the same scale coroutine field, so a press interrupts
 * a pulse and the reverse. FadingUI handles showing and hiding.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI.ProceduralImage;
using System;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[RequireComponent(typeof(FadingUI))]
[RequireComponent(typeof(AudioSource))]
public class AudioButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler{


    public RadianceCircles radianceCircles;

    private AudioSource audioSource;

    private FadingUI fadingScr; 

    private static Vector2 MAX_SCALE = new Vector2 (1.1f,1.1f);
    private static Vector2 MIN_SCALE = new Vector2 (1.0f,1.0f);
    
    private AudioClip clip;
    private float fadeOutVolumeDuration = 1f;
    private float volume;

    private Transform t;

    ProceduralImage proceduralImage;

    /// <summary>
    /// Static, so every AudioButton shares it and it holds whichever scale coroutine any of them
    /// started last.
    /// </summary>
    private static IEnumerator scaleAnimation;

    private bool initialized = false;

    private int sampleDuration;

	private bool playingClip;
    private IEnumerator playingAudioCrt;

    private bool clickEnabled;

    void Start () 
    {
        proceduralImage = GetComponent<ProceduralImage>();

		fadingScr = GetComponent<FadingUI> ();
		audioSource = GetComponent<AudioSource> ();
        volume = audioSource.volume;
		t = transform;
        initialized = true;
	}

	/// <summary>
	/// Runs Start itself when needed so it can be called before Unity has started this component.
	/// </summary>
	public void SetAudioButton(AudioClip clip, int duration)
    {
        if (!initialized)
            Start();

        this.clip = clip;
        sampleDuration = duration;
	}

	public void ShowAudioButton()
    {
        gameObject.SetActive(true);
		fadingScr.AlphaZero ();
		fadingScr.FadeInGroup ();
	}

	public void StartPlayingAnimation(){
		if (scaleAnimation != null) StopCoroutine (scaleAnimation);
		scaleAnimation = AnimateScale ();
		StartCoroutine (scaleAnimation);
	}

	public void PlayAudioClip(bool random = false)
	{
		if (playingAudioCrt != null)
			StopCoroutine (playingAudioCrt);

		playingAudioCrt = PlayAudioForSeconds (random);
		StartCoroutine(playingAudioCrt);
	}

	public void HideAudioButton()
    {
        fadingScr.AlphaOne();
		fadingScr.FadeOutGroup();
		audioSource.Stop ();
	}   

	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (!playingClip)
        {
            StartPlayingAnimation();
            PlayAudioClip(true);
        }
	}

	public IEnumerator PlayAudioForSeconds(bool random = false)
    {
        playingClip = true;
        // Restores the volume captured in Start, since the previous fade left it at zero or below.
        audioSource.volume = volume;

        audioSource.clip = clip;

        // Picks an offset that leaves sampleDuration seconds before the end: a 30 s clip with
        // duration 5 starts anywhere in 0 to 25 s, and a clip shorter than the duration starts at
        // 0.
        audioSource.time = UnityEngine.Random.Range(0.0f, audioSource.clip.length > sampleDuration ? audioSource.clip.length - sampleDuration : 0.0f);
		audioSource.Play ();

		yield return new WaitForSeconds (sampleDuration);
		// The fade removes the full volume in fadeOutVolumeDuration seconds; playingClip stays
		// true until it finishes, so clicks are ignored through the fade.
		while (audioSource.volume > 0) { 
			audioSource.volume -= Time.deltaTime/fadeOutVolumeDuration;
			yield return null;
		}
        playingClip = false;
	}

    /// <summary>
    /// Pulses between the two scales for sampleDuration seconds, then eases back to the small scale
    /// over 1 s; raycasts are turned back on at the end only if the last call was EnableClick.
    /// </summary>
    IEnumerator AnimateScale()
    {
        Vector2 toScale = MAX_SCALE;
        bool scaleUp = true;
        float interpolator = 0;
        float timming = 0.5f;


        Vector2 initialScale = t.localScale;

        proceduralImage.raycastTarget = false;

        float animationDuration = sampleDuration;

        radianceCircles.ShowCircles();

        while (animationDuration > 0)
        {
            interpolator += Time.deltaTime / timming;
            // Assigning a Vector2 sets the z scale to 0.
            t.localScale = Vector2.Lerp(initialScale, toScale, interpolator);

            // Vector2.Lerp clamps the interpolator, so once it reaches 1 the scale equals the
            // target exactly and the direction flips, about every 0.5 s.
            if (Vector2.Distance(t.localScale, toScale) == 0)
            {
                scaleUp = !scaleUp;
                toScale = scaleUp ? MAX_SCALE : MIN_SCALE;
                initialScale = t.localScale;
                interpolator = 0;
            }

            animationDuration -= Time.deltaTime;

            yield return null;
        }

        toScale = MIN_SCALE;
        interpolator = 0;
        initialScale = t.localScale;
        timming = 1f;

        while (Vector2.Distance(t.localScale, toScale) != 0)
        {
            interpolator += Time.deltaTime / timming;
            t.localScale = Vector2.Lerp(initialScale, toScale, interpolator);

            yield return null;
        }

        if (clickEnabled)
            proceduralImage.raycastTarget = true;

        radianceCircles.StopCircles();
    }


    public void EnableClick()
    {
        if (!initialized)
            Start();

        proceduralImage.raycastTarget = true;
        // Stored so AnimateScale, which clears raycasts while pulsing, knows whether to turn them
        // back on.
        clickEnabled = true;
    }

    public void DisableClick()
    {
        if (!initialized)
            Start();

        proceduralImage.raycastTarget = false;
        clickEnabled = false;
    }

    IEnumerator ScaleUp()
    {
        Vector2 toScale = MAX_SCALE;
        float interpolator = 0;
        float timming = 0.25f;


        Vector2 initialScale = t.localScale;

        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / timming;
            t.localScale = Vector2.Lerp(initialScale, toScale, interpolator);
            yield return null;
        }
    }

    IEnumerator ScaleDown()
    {
        Vector2 toScale = MIN_SCALE;
        float interpolator = 0;
        float timming = 0.125f;


        Vector2 initialScale = t.localScale;

        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / timming;
            t.localScale = Vector2.Lerp(initialScale, toScale, interpolator);
            yield return null;
        }
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (scaleAnimation != null) StopCoroutine(scaleAnimation);
        scaleAnimation = ScaleUp();
        StartCoroutine(scaleAnimation);
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        if (scaleAnimation != null) StopCoroutine(scaleAnimation);
        scaleAnimation = ScaleDown();
        StartCoroutine(scaleAnimation);
    }
}
