/*
 * For page models that accept some push notifications and keep a bindable sidebar collection that
 * can be cleared.
 */
using System.Collections.ObjectModel;

namespace UI.Notifications
{
    public interface INotificationHandler
    {
        bool CanHandleNotification(PushNotification notification);
        ObservableCollection<PushNotification> SidebarNotifications { get; set; }
        void ClearSidebarNotifications();
    }
}
