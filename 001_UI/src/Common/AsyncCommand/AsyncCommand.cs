/*
 * Runs an async delegate as a bindable command and wraps each run in a NotifyTaskCompletion, which
 * the UI can observe through Execution. A new run starts only when no earlier run is pending.
 * CanExecuteChanged is raised when a run starts and again when it ends, so bound controls disable
 * and then re-enable. Faults never escape ExecuteAsync; they show up only as Execution state.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace UI.Common.AsyncCommand
{
    public class AsyncCommand<TResult> : AsyncCommandBase, IAsyncCommand<TResult>, INotifyPropertyChanged
    {
        private readonly Func<object, Task<TResult>> _command;

        protected AsyncCommand(Func<object, Task<TResult>> command)
        {
            _command = command;
        }
        public override bool CanExecute(object parameter)
        {
            // The parameter is ignored; this returns false only while a run is pending.
            return Execution == null || Execution.IsCompleted;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            if (Execution == null || Execution.IsCompleted)
            {
                Execution = new NotifyTaskCompletion<TResult>(_command(parameter));
                ChangeCanExecute();
                // TaskCompletion swallows exceptions, so a failed run still reaches the second
                // notification below.
                await Execution.TaskCompletion;
                ChangeCanExecute();
            }
            // A call made while a run is pending skips the block above and polls every 100 ms
            // until that run finishes.
            while (Execution.IsNotCompleted)
            {
                await Task.Delay(100);
            }
        }

        private NotifyTaskCompletion<TResult> _execution;
        public NotifyTaskCompletion<TResult> Execution
        {
            get
            {
                return _execution;
            }
            private set
            {
                if (Equals(_execution, value))
                {
                    return;
                }
                _execution = value;
                OnPropertyChanged("Execution");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
