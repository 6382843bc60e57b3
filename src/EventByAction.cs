/*
 * Serializable pairing of an action index with the index of the event EventsManager fires for it.
 */
using System;

[Serializable]
public class EventByAction
{
    public int eventIndex;
    public int actionIndex;
}
