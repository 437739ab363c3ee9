/*
 * An IAsyncCommand<bool> under its own name, declaring no extra members.
 */
using UI.Common.AsyncCommand;

namespace UI.Login
{
    public interface ILoginCommand : IAsyncCommand<bool>
    { }
}
