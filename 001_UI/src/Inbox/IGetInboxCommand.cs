/*
 * A separate IAsyncCommand<bool> type with no members of its own.
 */
using UI.Common.AsyncCommand;

namespace UI.Inbox
{
    public interface IGetInboxCommand : IAsyncCommand<bool>
    { }
}
