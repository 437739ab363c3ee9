using System.Collections.Generic;
using Library;
using UI.Common.Wrappers;
using UI.Droid.DeviceSpecific;
using UI.Notifications;

[assembly: Xamarin.Forms.Dependency(typeof(SidebarNotificationStore))]
namespace UI.Droid.DeviceSpecific
{
    /// <summary>
    /// Keeps the notifications received while the app was not running, one entry per
    /// NotificationId in the app's persistent storage, in the order they arrived.
    /// </summary>
    public sealed class SidebarNotificationStore : ISidebarNotificationStore
    {
        private readonly IPersistentStorage _storage = new PersistentStorage();

        public IEnumerable<PushNotification> GetStoredNotifications()
        {
            return _storage.GetPrefixedData<PushNotification>(Constants.PushNotificationKeys.NOTIFICATION_ID_TAG_PREFIX);
        }

        public void AddNotification(PushNotification notification)
        {
            _storage.SaveData(GetKey(notification), notification);
        }

        public void DeleteNotification(PushNotification notification)
        {
            _storage.RemoveData(GetKey(notification));
        }

        private static string GetKey(PushNotification notification)
        {
            return Constants.PushNotificationKeys.NOTIFICATION_ID_TAG_PREFIX + notification.NotificationId;
        }
    }
}
