/*
 * Transfer shape of a device id and Firebase token for push registration.
 */
namespace Library.Notifications
{
	public sealed class PushNotificationRegistrationRequestDto
	{
		public string DeviceId { get; set; }
		public string FirebaseToken { get; set; }
	}
}
