/*
 * Notification setting whose type is always the new-game-assignment kind.
 */
namespace Library.Notifications
{
	public sealed class NewGameAssignmentNotificationSetting: NotificationSetting
	{
		public override NotificationType Type => NotificationType.NewGameAssignment;
	}
}
