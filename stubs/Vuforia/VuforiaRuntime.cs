// Stands in for Vuforia's VuforiaRuntime (engine start-up); the stand-in engine is ready as soon as it is started.
namespace Vuforia
{
    public class VuforiaRuntime
    {
        public enum InitState { NOT_INITIALIZED, INITIALIZED }

        public static VuforiaRuntime Instance { get; } = new VuforiaRuntime();

        public InitState InitializationState { get; private set; } = InitState.NOT_INITIALIZED;

        public void InitVuforia()
        {
            InitializationState = InitState.INITIALIZED;
        }
    }
}
