using UnityEngine;

/// <summary>
/// Drives the numbered actions of a scene of the multi-scene challenges: activating an action
/// makes it the controller's current action and fires the scene events bound to it
/// (EventsManager.eventByAction); each finished task moves the scenes' progress bar on.
/// </summary>
public class ActionManager : MonoBehaviour
{
    public EventsManager eventsManager;

    public void ActivateAction(int index)
    {
        ChallengeController.instance.UpdateCurrentAction(index);
        if (eventsManager != null)
            eventsManager.InvokeEventBasedOnCurrentAction();
    }

    public void AddTaskCompleted()
    {
        ChallengeController.instance.tasksCompleted++;
        ChallengeController.instance.UpgradeProgressBar();
    }
}
