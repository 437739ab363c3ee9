/*
 * Request that names a preference by id, notification type and user type, with the enabled flag to
 * apply.
 */
namespace Library.Notifications
{
	public class NotificationPreferenceUpdateRequestDto
	{
        public string NotificationPreferenceId { get; set; }
		public string NotificationType { get; set; }
		public string UserType { get; set; }
		public bool Enabled { get; set; }
	}
}
