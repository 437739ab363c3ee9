namespace UI.Inbox
{
    using System.Linq;
    using System.Threading.Tasks;

    using Library.Inbox;

    using UI.Common.AsyncCommand;
    using UI.Notifications;

    /// <summary>
    /// Loads the inbox into the page model passed as the parameter. Items that a sidebar
    /// notification points at are marked unread, then the section's notifications are cleared.
    /// </summary>
    public sealed class GetInboxCommand : AsyncCommand<bool>, IGetInboxCommand
    {
        public GetInboxCommand(IInboxService inboxService) : base(o => GetInboxAsync(inboxService, o))
        {
        }

        private static async Task<bool> GetInboxAsync(IInboxService inboxService, object o)
        {
            var pageModel = (IInboxPageModel)o;
            var items = await inboxService.GetInboxItemOverviews(pageModel.IsForcedRefreshRequested);
            pageModel.IsForcedRefreshRequested = false;

            var unreadIds = pageModel.SidebarNotifications.Select(n => n.ResourceId).ToList();
            foreach (var item in items.Where(i => unreadIds.Contains(i.Id)))
            {
                item.IsUnread = true;
            }

            pageModel.InboxItems = items;
            // Opening the section clears its badge, as the other sections' loads do.
            (o as INotificationHandler)?.ClearSidebarNotifications();
            return true;
        }
    }
}
