/*
 * Fixes this notification setting's type to the game-change kind.
 */
namespace Library.Notifications
{
	public sealed class GameChangeNotificationSetting : NotificationSetting
	{
		public override NotificationType Type => NotificationType.GameChange;
	}
}
