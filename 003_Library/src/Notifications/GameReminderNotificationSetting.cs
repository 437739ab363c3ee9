/*
 * Notification setting whose type is always the game-reminder kind.
 */
namespace Library.Notifications
{
	public sealed class GameReminderNotificationSetting : NotificationSetting
	{
		public override NotificationType Type => NotificationType.GameReminder;
	}
}
