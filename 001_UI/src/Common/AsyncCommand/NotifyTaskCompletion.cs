/*
 * Wraps a task so that bindings can watch its outcome. The constructor starts a watcher that
 * awaits the task, records how long it ran, and then raises change notifications for the
 * properties that now differ. Every getter reads straight from the wrapped task, so the values are
 * current even when no notification was raised. TaskCompletion is the watcher itself, and it
 * completes normally whether the task succeeds, faults or is canceled.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Diagnostics;

namespace UI.Common.AsyncCommand
{
    public sealed class NotifyTaskCompletion<TResult> : INotifyPropertyChanged
    {
        public NotifyTaskCompletion(Task<TResult> task)
        {
            Task = task;
            // The watcher runs synchronously until its first incomplete await. If the task has
            // already finished, the watcher ends here while PropertyChanged still has no
            // subscribers, so nothing is raised.
            TaskCompletion = WatchTaskAsync(task);
        }
        private async Task WatchTaskAsync(Task task)
        {
            // Timing starts when watching starts, so for a task that is already running it
            // measures the time from wrapping to completion.
            var stopWatch = Stopwatch.StartNew();
            try
            {
                await task;
            }
            catch
            {
                //Ignore as it will be thrown by Task
            }
            finally
            {
                LastExecutionTime = stopWatch.Elapsed;
            }
            // The handler is copied to a local so that a handler removed after the null check
            // cannot cause a null call.
            var propertyChanged = PropertyChanged;
            if (propertyChanged == null)
            {
                return;
            }
            propertyChanged(this, new PropertyChangedEventArgs("Status"));
            propertyChanged(this, new PropertyChangedEventArgs("IsCompleted"));
            propertyChanged(this, new PropertyChangedEventArgs("IsNotCompleted"));
            if (task.IsCanceled)
            {
                propertyChanged(this, new PropertyChangedEventArgs("IsCanceled"));
            }
            else if (task.IsFaulted)
            {
                propertyChanged(this, new PropertyChangedEventArgs("IsFaulted"));
                propertyChanged(this, new PropertyChangedEventArgs("Exception"));
                propertyChanged(this, new PropertyChangedEventArgs("InnerException"));
                propertyChanged(this, new PropertyChangedEventArgs("ErrorMessage"));
            }
            else
            {
                propertyChanged(this, new PropertyChangedEventArgs("IsSuccessfullyCompleted"));
                propertyChanged(this, new PropertyChangedEventArgs("Result"));
            }
        }

        public TimeSpan LastExecutionTime { get; private set; }
        public Task<TResult> Task { get; private set; }
        public Task TaskCompletion { get; private set; }
        public TResult Result
        {
            get
            {
                // The status check means reading Result never blocks on Task.Result or rethrows
                // the fault; the value is the default (for example false for bool) until the task
                // succeeds.
                return (Task.Status == TaskStatus.RanToCompletion) ?
                    Task.Result : default(TResult);
            }
        }
        public TaskStatus Status { get { return Task.Status; } }
        public bool IsCompleted { get { return Task.IsCompleted; } }
        public bool IsNotCompleted { get { return !Task.IsCompleted; } }
        public bool IsSuccessfullyCompleted
        {
            get
            {
                return Task.Status == TaskStatus.RanToCompletion;
            }
        }
        public bool IsCanceled { get { return Task.IsCanceled; } }
        public bool IsFaulted { get { return Task.IsFaulted; } }
        public AggregateException Exception { get { return Task.Exception; } }
        public Exception InnerException
        {
            get
            {
                // Gives the first inner exception of the aggregate, or null when the task did not
                // fault.
                return (Exception == null) ?
                    null : Exception.InnerException;
            }
        }
        public string ErrorMessage
        {
            get
            {
                return (InnerException == null) ?
                    null : InnerException.Message;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
