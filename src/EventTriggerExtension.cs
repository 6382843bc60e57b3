using UnityEngine.Events;
using UnityEngine.EventSystems;

public static class EventTriggerExtension
{
    /// <summary>
    /// Adds an entry to the trigger that calls callback on each event of type eventID.
    /// </summary>
    public static void AddListener(this EventTrigger trigger, EventTriggerType eventID, UnityAction<BaseEventData> callback)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventID;
        entry.callback.AddListener(callback);
        trigger.triggers.Add(entry);
    }
}
