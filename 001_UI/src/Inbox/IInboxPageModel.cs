/*
 * Inbox page model: a settable list of item overviews, the target item, a forced-refresh flag, and
 * notification handling with a sidebar.
 */
using System.Collections.Generic;
using Library.Inbox;
using UI.Common.Wrappers;
using UI.Notifications;

namespace UI.Inbox
{
    public interface IInboxPageModel : INotificationHandler, INavigablePageModel
    {
        IEnumerable<InboxItemOverview> InboxItems { get; set; }
        InboxItemOverview TargetItem { get; }
        bool IsForcedRefreshRequested { get; set; }
    }
}
