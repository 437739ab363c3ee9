/*
 * An async command that also exposes its execution as a NotifyTaskCompletion of TResult.
 */
namespace UI.Common.AsyncCommand
{
    public interface IAsyncCommand<TResult> : IAsyncCommand
    {
        NotifyTaskCompletion<TResult> Execution { get; }
    }
}
