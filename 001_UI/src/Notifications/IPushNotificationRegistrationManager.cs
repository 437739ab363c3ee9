/*
 * Exposes a registration request and a call to register for push notifications.
 */
using Library.Notifications;

namespace UI.Notifications
{
    public interface IPushNotificationRegistrationManager
    {
        PushNotificationRegistrationRequest RegistrationRequest { get; }
        void RegisterForPushNotifications();
    }
}
