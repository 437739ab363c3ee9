/*
 * Gives an IAsyncCommand<bool> its own interface type; nothing is added.
 */
using UI.Common.AsyncCommand;

namespace UI.Inbox
{
    public interface INavigateToInboxDetailsCommand : IAsyncCommand<bool>
    { }
}
