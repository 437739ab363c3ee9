using System.Collections.Generic;

namespace UI.Notifications
{
    /// <summary>
    /// Keeps the last tapped notification in memory; a newer tap replaces it. The ids of tapped
    /// notifications are remembered after ClearNotification, so a stored sidebar copy of one is not
    /// shown again as unread.
    /// </summary>
    public sealed class TappedNotificationStore : ITappedNotificationStore
    {
        private readonly HashSet<string> _tappedNotificationIds = new HashSet<string>();
        private PushNotification _notification;

        public bool HasNotification()
        {
            return _notification != null;
        }

        public void SetNotification(PushNotification notification)
        {
            _notification = notification;
            if (notification?.NotificationId != null)
            {
                _tappedNotificationIds.Add(notification.NotificationId);
            }
        }

        public PushNotification GetNotification()
        {
            return _notification;
        }

        public bool WasNotificationTapped(PushNotification notification)
        {
            return notification?.NotificationId != null && _tappedNotificationIds.Contains(notification.NotificationId);
        }

        public void ClearNotification()
        {
            _notification = null;
        }
    }
}
