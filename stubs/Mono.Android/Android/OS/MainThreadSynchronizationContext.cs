// Part of the main-thread stand-in: the SynchronizationContext of the main thread. Posts go to its
// queue; async void methods begun on it are counted, so a host can wait until they have finished.
using System.Threading;

namespace Android.OS
{
    internal sealed class MainThreadSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            MainThread.Post(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            MainThread.Invoke(() => d(state));
        }

        public override void OperationStarted()
        {
            MainThread.OperationStarted();
        }

        public override void OperationCompleted()
        {
            MainThread.OperationCompleted();
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }
}
