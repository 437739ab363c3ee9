/*
 * Holds one tapped push notification: set, check, read and clear it, and test whether a given
 * notification was the tapped one.
 */
namespace UI.Notifications
{
    public interface ITappedNotificationStore
    {
        bool HasNotification();
        void SetNotification(PushNotification notification);
        PushNotification GetNotification();
        bool WasNotificationTapped(PushNotification notification);
        void ClearNotification();
    }
}
