// Stand-in for the Android main (UI) thread and its message queue: one thread that runs posted work in
// order, with a SynchronizationContext so that awaits in UI code come back to it. A host posts work
// with Post or Invoke and waits with WaitForIdle; a stand-in that waits for the host's answer (a
// dialog, a sensor) marks that wait with BeginWaitForUser and EndWaitForUser, so that WaitForIdle does
// not wait for the host itself. An exception that escapes posted work goes to
// UnhandledException, or ends the process when nothing handles it, as an app crash on a device does.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Android.OS
{
    public static class MainThread
    {
        private static readonly TimeSpan _settleTime = TimeSpan.FromMilliseconds(50);
        private static readonly object _lock = new object();
        private static readonly Queue<Action> _queue = new Queue<Action>();
        private static readonly HashSet<Timer> _timers = new HashSet<Timer>();
        private static readonly Thread _thread;
        private static bool _isRunningWork;
        private static int _pendingOperations;
        private static int _userWaits;
        private static long _version;

        static MainThread()
        {
            SynchronizationContext = new MainThreadSynchronizationContext();
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public static event Action<Exception> UnhandledException;

        public static SynchronizationContext SynchronizationContext { get; }

        public static bool IsCurrentThread
        {
            get { return Thread.CurrentThread == _thread; }
        }

        public static void Post(Action action)
        {
            lock (_lock)
            {
                _queue.Enqueue(action);
                Changed();
            }
        }

        /// <summary>
        /// Runs the action on the main thread and waits for it; its exception is rethrown here.
        /// </summary>
        public static void Invoke(Action action)
        {
            if (IsCurrentThread)
            {
                action();
                return;
            }

            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            error?.Throw();
        }

        /// <summary>
        /// Waits until no work is queued or running and no async void method begun on the main thread
        /// is still going, other than those waiting for the host's answer, and that has held for a
        /// short settle time. False when the timeout passes first.
        /// </summary>
        public static bool WaitForIdle(TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            lock (_lock)
            {
                while (true)
                {
                    var remaining = deadline - DateTime.UtcNow;
                    if (remaining <= TimeSpan.Zero)
                    {
                        return false;
                    }

                    if (_queue.Count > 0 || _isRunningWork || _pendingOperations > _userWaits)
                    {
                        Monitor.Wait(_lock, remaining);
                        continue;
                    }

                    var version = _version;
                    Monitor.Wait(_lock, remaining < _settleTime ? remaining : _settleTime);
                    if (version == _version && DateTime.UtcNow < deadline)
                    {
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the callback on the main thread every interval for as long as it returns true.
        /// </summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Post(() =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    lock (_lock)
                    {
                        _timers.Remove(timer);
                    }

                    timer.Dispose();
                }
            }));
            lock (_lock)
            {
                _timers.Add(timer);
            }

            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public static void BeginWaitForUser()
        {
            lock (_lock)
            {
                _userWaits++;
                Changed();
            }
        }

        public static void EndWaitForUser()
        {
            lock (_lock)
            {
                _userWaits--;
                Changed();
            }
        }

        internal static void OperationStarted()
        {
            lock (_lock)
            {
                _pendingOperations++;
                Changed();
            }
        }

        internal static void OperationCompleted()
        {
            lock (_lock)
            {
                _pendingOperations--;
                Changed();
            }
        }

        private static void Changed()
        {
            _version++;
            Monitor.PulseAll(_lock);
        }

        private static void Loop()
        {
            while (true)
            {
                Action work;
                lock (_lock)
                {
                    while (_queue.Count == 0)
                    {
                        Monitor.Wait(_lock);
                    }

                    work = _queue.Dequeue();
                    _isRunningWork = true;
                }

                try
                {
                    SynchronizationContext.SetSynchronizationContext(SynchronizationContext);
                    work();
                }
                catch (Exception e)
                {
                    var handler = UnhandledException;
                    if (handler == null)
                    {
                        throw;
                    }

                    handler(e);
                }
                finally
                {
                    lock (_lock)
                    {
                        _isRunningWork = false;
                        Changed();
                    }
                }
            }
        }
    }
}
