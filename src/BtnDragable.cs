using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Makes a UI button follow the pointer while held, plays touch, drag and drop sounds, and asks the
/// challenge to check the answer on release.
/// </summary>
[RequireComponent(typeof(AudioSource), typeof(EventTrigger))]
/// <summary>
/// This class is for make the buttons draggable and play sounds
/// </summary>
public class BtnDragable : MonoBehaviour
{
    /// <summary>
    /// the challenge, will contain the answer to check later
    /// </summary>
    public ActivityAnswerBubble challenge;
    /// <summary>
    /// the answer for this button
    /// </summary>
    public string answer;

    /// <summary>
    /// the time of day
    /// </summary>
    public TimeOfDay timeOfDay;


    #region Audio

    [Header("Sound Config")]
    private AudioSource audioSource;
    /// <summary>
    /// Audio to play when touch the button
    /// </summary>
    public AudioClip sfxTouch;
    /// <summary>
    /// audio to play when dragged the button
    /// </summary>
    public AudioClip sfxDrag;
    /// <summary>
    /// audio to play when dropped the button
    /// </summary>
    public AudioClip sfxDrop;
    /// <summary>
    /// audio to play when dragged the button more than the drop audio
    /// </summary>
    public AudioClip sfxWord;
    /// <summary>
    /// the word that belongs to each color for test the sfxWord
    /// </summary>
    public string word_audio;
    #endregion
    /// <summary>
    /// Event trigger to grab down and up events
    /// </summary>
    EventTrigger eventTrigger;

    /// <summary>
    /// position to go back when dragged
    /// </summary>
    private Vector3 iniPosition;
    /// <summary>
    /// previous position to prevent teleport the button to next position
    /// </summary>
    private Vector3 oldPosition;
    /// <summary>
    /// the position to go to it when drag
    /// </summary>
    private Vector3 newPosition;
    /// <summary>
    /// true if is selected, false if not
    /// </summary>
    private bool isSelected;

    /// <summary>
    /// Once set, the first press never overwrites the home position again, so the button always
    /// returns where it first sat.
    /// </summary>
    private bool floating = false;
    /// <summary>
    /// Time to go back to the initial position if the drop position is not the correct
    /// </summary>
    [Range(0, 1)]
    public float goBackTime = 0.5f;
    /// <summary>
    /// size when the button is selected to zoom in when it was dragged
    /// </summary>
    [Range(0.1f, 2f)]
    public float sizeSelected = 1.2f;

    /// <summary>
    /// Kept so a new press can stop a return still in progress.
    /// </summary>
    Coroutine crtGoBack;

    bool dg = false;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        eventTrigger = GetComponent<EventTrigger>();
        // header folder of word audios
        string path = "Sounds/" + WelveLorInfo.instance.LANGUAGE_APP + "/";
        // The clip is loaded from a folder per app language, e.g. "Sounds/EN/" + word_audio; a
        // missing file leaves sfxWord null.
        sfxWord = Resources.Load(path + word_audio) as AudioClip;

        // Pointer down and up are wired in code, so the EventTrigger needs no entries in the
        // Inspector.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((data) => { OnDown((PointerEventData) data); });
        eventTrigger.triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((data) => { OnUp((PointerEventData) data); });
        eventTrigger.triggers.Add(entry);
    }

    /// <summary>
    /// Play the audio of the word or sentence
    /// </summary>
    public void PlayWord()
    {
        audioSource.clip = sfxWord;
        UnityEngine.Debug.Log("playing w.. " + sfxWord);
        // The half second delay lets other sounds such as the drop sound start first.
        audioSource.PlayDelayed(.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isSelected == false)
            return;

        // Moving by the frame's pointer offset, not to the pointer itself, keeps the button from
        // jumping to the cursor.
        oldPosition = newPosition;
        newPosition = Input.mousePosition;
        Vector3 offsetPosition = newPosition - oldPosition;

        transform.Translate(offsetPosition, Space.World);
    }

    /// <summary>
    /// when mouse button or touch down on the button
    /// </summary>
    /// <param name="data"></param>
    public void OnDown(PointerEventData data)
    {

        // The home position is taken only on the first press; later presses start from wherever
        // the button was dropped.
        if (!floating)
            iniPosition = transform.position;
        floating = true;

        if (!dg)
        {
            iniPosition = transform.position;
            dg = true;
        }

        // Stops a return in progress so the button does not drift back while being dragged.
        if (crtGoBack != null)
            StopCoroutine(crtGoBack);

        // Both positions start equal so the first frame's offset is zero.
        oldPosition = Input.mousePosition;
        newPosition = Input.mousePosition;
        isSelected = true;

        // Z stays 1 so only the UI width and height grow, e.g. 1.2 times while held.
        Vector3 maxsize = new Vector3(sizeSelected, sizeSelected, 1);
        transform.localScale = maxsize;

        if (audioSource == null)
            return;
        if (sfxTouch == null)
            return;

        audioSource.clip = sfxTouch;
        audioSource.Play();

        // After half a second the touch sound gives way to the looping drag sound.
        StartCoroutine(DragSound());
    }

    /// <summary>
    /// when mouse button or touch up on the button
    /// </summary>
    /// <param name="data"></param>
    public void OnUp(PointerEventData data)
    {
        isSelected = false;
        transform.localScale = Vector3.one;

        // Checked before the sounds so the challenge can move the button or send it home on this
        // release.
        if (challenge != null)
            challenge.CheckAnswer(this);

        if (audioSource == null)
            return;

        // Stops the looping drag sound; loop is cleared so the drop sound plays once.
        audioSource.Stop();
        audioSource.loop = false;

        if (sfxDrop == null)
            return;

        audioSource.clip = sfxDrop;
        audioSource.Play();

    }

    /// <summary>
    /// Stops every coroutine, including a pending drag sound, then glides back to the home
    /// position.
    /// </summary>
    public void Reset()
    {
        StopAllCoroutines();
        crtGoBack = StartCoroutine(GoBack());
    }

    private IEnumerator GoBack()
    {
        float time = 0;

        Vector3 origin = transform.position;
        Vector3 target = iniPosition;

        // Interpolates from where the drop happened over goBackTime seconds; a goBackTime of 0
        // skips the loop.
        while (time < goBackTime)
        {
            transform.position = Vector3.Lerp(origin, target, time / goBackTime);
            yield return null;
            time += Time.deltaTime;
        }

        // Snaps exactly home since the last lerp step stops short of 1.
        transform.position = iniPosition;
    }

    private IEnumerator DragSound()
    {
        yield return new WaitForSeconds(0.5f);
        if (!isSelected)
            yield break;
        if (audioSource == null)
            yield break;
        if (sfxDrag == null)
            yield break;

        audioSource.loop = true;
        audioSource.clip = sfxDrag;
        audioSource.Play();
    }
}
