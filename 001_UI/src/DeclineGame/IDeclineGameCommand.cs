/*
 * Marker interface over IAsyncCommand<bool>; callers depend on this distinct type.
 */
using UI.Common.AsyncCommand;

namespace UI.DeclineGame
{
    public interface IDeclineGameCommand : IAsyncCommand<bool>
    { }
}
