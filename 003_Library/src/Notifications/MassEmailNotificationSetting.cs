/*
 * Notification setting whose type is always the mass-email kind.
 */
namespace Library.Notifications
{
	public sealed class MassEmailNotificationSetting : NotificationSetting
	{
		public override NotificationType Type => NotificationType.MassEmail;
	}
}
