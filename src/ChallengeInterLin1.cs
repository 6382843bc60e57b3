using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// this is the class that controll the logic for the challenge Magic Words for the Intermediate
/// Terapeutic Exercise.
/// Inheritance from ActivityAnswerBubble, todo la logica alli
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ChallengeInterLin1 : ActivityAnswerBubble
{
    /// <summary>
    /// Switched to its "Sleepy" look when the scene starts at night.
    /// </summary>
    public CompanionAccesoriesSwitcher companion;

    /// <summary>
    /// Private variable for managed the timeOfDay
    /// </summary>
    private TimeOfDay _timeOfDay;
    /// <summary>
    /// The initial time of day when the scene starts, different on every scene load.
    /// </summary>
    public TimeOfDay initialTimeOfDay;
    /// <summary>
    /// The lamp game object to change the material to simulate turn off or turn on the light
    /// </summary>
    public GameObject lamp;


    /// <summary>
    /// The two lists of game objects to change the visibility when <see cref="timeOfDay"/> change
    /// </summary>
    [Header("Day Config")]
    public Material lampMaterialDay;
    public GameObject[] listObjectsDay;

    [Header("Night Config")]
    public Material lampMaterialNight;
    public GameObject[] listOjbectsNight;

    /// <summary>
    /// The dictionary to have the two lists
    /// </summary>
    Dictionary<TimeOfDay, GameObject[]> listsDictionary;

    /// <summary>
    /// Times of day here you can set the initial value(Inspector only works), 
    /// also there is a Coroutine(<see cref="ChangeTime(TimeOfDay, TimeOfDay)"/>) for control the properties after it change
    /// </summary>
    public TimeOfDay timeOfDay
    {
        // Setting a different value swaps day and night objects and the lamp material; setting the
        // same value does nothing.
        get
        {
            return _timeOfDay;
        }
        set
        {
            if (_timeOfDay != value)
            {
                // Runs before the field changes so the coroutine receives the old and new values.
                StartCoroutine(ChangeTime(_timeOfDay, value));
            }

            _timeOfDay = value;
        }
    }

    void Start()
    {
        //random time of day on start
        TimeOfDay[] times = new TimeOfDay[] { TimeOfDay.Day, TimeOfDay.Night, TimeOfDay.Day, TimeOfDay.Night, TimeOfDay.Day, TimeOfDay.Night, TimeOfDay.Day, TimeOfDay.Night };
        // The exclusive upper bound of Length - 1 gives indices 0 to 6 out of 8.
        int rndTime = Random.Range(0, times.Length - 1);
        initialTimeOfDay = times[rndTime];

        audioSource = GetComponent<AudioSource>();
        listsDictionary = new Dictionary<TimeOfDay, GameObject[]>();
        // Add the both lists into the dictionary
        listsDictionary.Add(TimeOfDay.Day, listObjectsDay);
        // Both lists must be registered before the first assignment below, which reads them.
        listsDictionary.Add(TimeOfDay.Night, listOjbectsNight);

        //Set current time of day(to update the other components)
        timeOfDay = initialTimeOfDay;
        // The answer bubble gets the same time so only buttons with this time of day match it.
        answerBubble.timeOfDay = initialTimeOfDay;

        if(timeOfDay == TimeOfDay.Night)
        {
            companion.SetCompanionType("Sleepy");
        }
    }

    /// <summary>
    /// Abstract method from <see cref="ActivityAnswerBubble"/> class.
    /// For check the points when the draggable buttons set it in the correct position, if wrong, 
    /// back the button to the initial position and play a error sound.
    /// </summary>
    /// <param name="caller"></param>
    public override void CheckAnswer(BtnDragable caller)
    {
        bool right = false;
        // A drop counts only within maxDistance of the bubble; farther drops send the button home
        // silently.
        if (Vector3.Distance(caller.transform.position, answerBubble.transform.position) < maxDistance)
        {
            if (caller.timeOfDay == answerBubble.timeOfDay)
            {
                right = true;
                // A right drop snaps the button onto the bubble and stays there.
                caller.transform.position = answerBubble.transform.position;

                audioSource.clip = answerBubble.sfxRight;
                // Delayed so it follows the drop sound the button just started.
                audioSource.PlayDelayed(.5f);
            }
            else
            {
                audioSource.clip = answerBubble.sfxWrong;
                audioSource.Play();
            }
        }
        // Both a wrong time of day and a drop too far away send the button back.
        if (!right)
        {
            caller.Reset();
        }
    }

    /// <summary>
    /// Kind of Event that triggers when <see cref="timeOfDay"/> property change.
    /// For change the visibility of objects and also the light of the lamp.
    /// </summary>
    /// <param name="from">The previous time of day</param>
    /// <param name="to">The current time of day</param>
    /// <returns></returns>
    public IEnumerator ChangeTime(TimeOfDay from, TimeOfDay to)
    {
        // Get both lists of objects to desactive and active
        GameObject[] fromList = listsDictionary[from];
        // Both times must be keys in the dictionary or the lookup throws.
        GameObject[] toList = listsDictionary[to];

        // Deactivating first lets objects in both lists end up active.
        SetActiveObjectList(fromList, false);
        SetActiveObjectList(toList, true);

        if(to == TimeOfDay.Day)
        {
            lamp.GetComponent<Renderer>().material = lampMaterialDay;
        }
        else
        {
            lamp.GetComponent<Renderer>().material = lampMaterialNight;
        }

        // Everything runs in the first step; the coroutine form only gives the change a single
        // entry point.
        yield break;
    }

    /// <summary>
    /// sub method to active or desactive objects from the list
    /// </summary>
    /// <param name="list">The list where into you can find at least 1 game objects</param>
    /// <param name="active">true if will be active, false if not</param>
    private void SetActiveObjectList(GameObject[] list, bool active)
    {
        // A null list throws; an empty one does nothing.
        foreach(GameObject obj in list)
        {
            obj.SetActive(active);
        }
    }

}
