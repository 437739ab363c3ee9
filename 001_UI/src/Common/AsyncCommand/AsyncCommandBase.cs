/*
 * Adapts async commands to the synchronous Execute and CanExecuteChanged contract. Execute fires
 * ExecuteAsync without returning its task, and ChangeCanExecute lets subclasses make bindings
 * query CanExecute again.
 */
using System;
using System.Threading.Tasks;

namespace UI.Common.AsyncCommand
{
    public abstract class AsyncCommandBase : IAsyncCommand
    {
        public abstract bool CanExecute(object parameter);
        public abstract Task ExecuteAsync(object parameter);

        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        public event EventHandler CanExecuteChanged;

        public void ChangeCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
