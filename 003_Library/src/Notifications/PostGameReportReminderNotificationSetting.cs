/*
 * Notification setting whose type is always the post-game-report-reminder kind.
 */
namespace Library.Notifications
{
	public sealed class PostGameReportReminderNotificationSetting : NotificationSetting
	{
		public override NotificationType Type => NotificationType.PostGameReportReminder;
	}
}
