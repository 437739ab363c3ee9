/*
 * Holds notification settings that callers can read and replace.
 */
using Library.Notifications;

namespace UI.Notifications
{
    public interface INotificationSettingsPageModel
    {
        NotificationSettings Settings { get; set; }
    }
}
