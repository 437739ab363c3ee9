/*
 * Pairs a read-only inbox item overview with details that callers can set.
 */
using Library.Inbox;

namespace UI.Inbox
{
    public interface IInboxDetailsPageModel
    {
        InboxItemOverview ItemOverview { get; }
        InboxItemDetails ItemDetails { get; set; }
    }
}
