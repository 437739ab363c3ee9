/*
 * Implemented by GetInboxItemDetailsCommand, which fills a details page model's ItemDetails.
 */
using UI.Common.AsyncCommand;

namespace UI.Inbox
{
    public interface IGetInboxItemDetailsCommand : IAsyncCommand<bool>
    { }
}
