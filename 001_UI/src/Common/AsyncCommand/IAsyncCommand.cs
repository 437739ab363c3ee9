/*
 * Extends ICommand with an awaitable ExecuteAsync and a ChangeCanExecute call.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace UI.Common.AsyncCommand
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);
        void ChangeCanExecute();
    }
}
