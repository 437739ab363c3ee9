using Library.Notifications;

namespace UI.Notifications
{
    /// <summary>
    /// A push notification as the platform delivers it; NotificationId tells two notifications
    /// apart and ResourceId names the game, transaction or inbox item it is about.
    /// </summary>
    public sealed class PushNotification
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string ResourceId { get; set; }
        public string NotificationId { get; set; }
        public NotificationType NotificationType { get; set; }
    }
}
