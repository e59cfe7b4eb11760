// Stand-in for UWP's Windows.ApplicationModel, which is not available here: the launch and
// suspension arguments that the host hands to the app.
namespace Windows.ApplicationModel
{
    public class SuspendingEventArgs
    {
        public SuspendingOperation SuspendingOperation { get; } = new SuspendingOperation();
    }

    public class SuspendingOperation
    {
        public SuspendingDeferral GetDeferral()
        {
            return new SuspendingDeferral();
        }
    }

    /// <summary>
    /// The host ends the app right after Suspending returns, so there is nothing to wait for.
    /// </summary>
    public class SuspendingDeferral
    {
        public void Complete()
        {
        }
    }
}

namespace Windows.ApplicationModel.Activation
{
    public enum ApplicationExecutionState { NotRunning, Running, Suspended, Terminated, ClosedByUser }

    public class LaunchActivatedEventArgs
    {
        public ApplicationExecutionState PreviousExecutionState { get; set; }
        public bool PrelaunchActivated { get; set; }
        public string Arguments { get; set; } = "";
    }
}
