/*
 * Marker interface over IAsyncCommand<bool>; callers depend on this distinct type.
 */
using UI.Common.AsyncCommand;

namespace UI.Common.Commands
{
    public interface ICancelAndPopCommand : IAsyncCommand<bool>
    { }
}
