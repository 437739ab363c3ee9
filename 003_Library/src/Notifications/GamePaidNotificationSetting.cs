/*
 * Notification setting whose type is always the game-paid kind.
 */
namespace Library.Notifications
{
	public sealed class GamePaidNotificationSetting : NotificationSetting
	{
		public override NotificationType Type => NotificationType.GamePaid;
	}
}
