// Stands in for Vuforia's TrackerManager, Tracker and ObjectTracker: the object tracker exists once the engine is started, and keeps whether it runs.
namespace Vuforia
{
    public abstract class Tracker
    {
        public bool IsActive { get; private set; }

        public bool Start()
        {
            IsActive = true;
            return true;
        }

        public void Stop()
        {
            IsActive = false;
        }
    }

    public class ObjectTracker : Tracker
    {
    }

    public class TrackerManager
    {
        public static TrackerManager Instance { get; } = new TrackerManager();

        private ObjectTracker objectTracker;

        /// <summary>The engine's tracker of type T, or null while the engine is not started.</summary>
        public T GetTracker<T>() where T : Tracker
        {
            if (VuforiaRuntime.Instance.InitializationState != VuforiaRuntime.InitState.INITIALIZED)
                return null;
            if (objectTracker == null)
                objectTracker = new ObjectTracker();
            return objectTracker as T;
        }
    }
}
