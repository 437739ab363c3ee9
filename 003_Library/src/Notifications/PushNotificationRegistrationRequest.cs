/*
 * Pairs a device id with its Firebase token to register that device for push notifications.
 */
namespace Library.Notifications
{
	public sealed class PushNotificationRegistrationRequest
	{
		public string DeviceId { get; set; }
		public string FirebaseToken { get; set; }

	}
}
