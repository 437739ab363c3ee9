/*
 * Notification setting whose type is always the group-announcement kind.
 */
namespace Library.Notifications
{
	public sealed class GroupAnnouncementNotificationSetting : NotificationSetting
	{
		public override NotificationType Type => NotificationType.GroupAnnouncement;
	}
}
