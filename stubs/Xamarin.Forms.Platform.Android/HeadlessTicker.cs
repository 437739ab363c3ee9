// Stand-in for Xamarin.Forms' Android animation ticker: while animations run, a signal every 16 ms on
// the main-thread stand-in, so awaited animations (FadeTo and the like) advance and finish.
using System.Threading;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class HeadlessTicker : Ticker
    {
        private readonly object _lock = new object();
        private Timer _timer;
        private bool _isSignalPending;

        protected override void EnableTimer()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = new Timer(_ => Tick(), null, 16, 16);
            }
        }

        protected override void DisableTimer()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        private void Tick()
        {
            lock (_lock)
            {
                // A slow main thread gets one signal at a time; the next one measures the whole gap.
                if (_isSignalPending)
                {
                    return;
                }

                _isSignalPending = true;
            }

            MainThread.Post(() =>
            {
                lock (_lock)
                {
                    _isSignalPending = false;
                }

                SendSignals();
            });
        }
    }
}
