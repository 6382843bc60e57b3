/*
 * Invokes UnityEvents by index, either on every call or only once a per-index call count reaches
 * its threshold. It can also invoke the event mapped to ChallengeController's current action.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventsManager : MonoBehaviour
{
    public UnityEvent[] events;
    public int[] timesToInvokeEventAtSameIndex;
    private int [] current_repetitions;
    public EventByAction [] eventByAction;

    // Start is called before the first frame update
    void Start()
    {
        current_repetitions= new int [timesToInvokeEventAtSameIndex.Length];
    }

    public void InvokeEvent (int i)
    {
        if (timesToInvokeEventAtSameIndex.Length != 0)
        {
            // When thresholds exist, every call is counted and the counts are never reset. For
            // example, a threshold of 3 fires on the third call and on every later one.
            if (++current_repetitions[i] >= timesToInvokeEventAtSameIndex[i])
                events[i].Invoke();
        }
        else
        {
            events[i].Invoke();
        }
    }

    public void InvokeEventBasedOnCurrentAction ()
    {
        for (int i = 0; i < eventByAction.Length; i++)
        {
            if (eventByAction[i].actionIndex == ChallengeController.instance.currentAction)
            {
                events[eventByAction[i].eventIndex].Invoke();
                // Setting i to Length ends the loop, so only the first matching mapping fires.
                i = eventByAction.Length;
            }
        }
    }
}
