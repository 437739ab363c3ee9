/*
 * A store of sidebar notifications: read all stored ones, or delete them one at a time.
 */
using System.Collections.Generic;

namespace UI.Notifications
{
    public interface ISidebarNotificationStore
    {
        IEnumerable<PushNotification> GetStoredNotifications();
        void DeleteNotification(PushNotification notification);
    }
}
