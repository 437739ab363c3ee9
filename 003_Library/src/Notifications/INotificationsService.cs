/*
 * Reads and saves notification preferences, and registers for push notifications with a bool
 * result.
 */
using System.Threading.Tasks;

namespace Library.Notifications
{
    public interface INotificationsService
    {
        Task<NotificationSettings> GetNotificationPreferences();

        Task UpdateNotificationSetting(NotificationSetting setting);

        Task<bool> RegisterForPushNotifications(PushNotificationRegistrationRequest request);
    }
}
