/*
 * One stored preference: its id, its notification type as text, and an on/off flag.
 */
namespace Library.Notifications
{
	public sealed class NotificationPreferenceDto
	{
		public string Id { get; set; }
		public string NotificationType { get; set; }
		public bool Enabled { get; set; }
	}
}
