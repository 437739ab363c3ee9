using Firebase.Messaging;
using FreshMvvm;
using Library;
using Library.Authentication;
using UI.Droid.DeviceSpecific;
using Xamarin.Forms;

namespace UI.Droid.Notifications
{
    /// <summary>
    /// Receives the device's push token: it is stored for later starts and, while the activity
    /// is up, given to the registration manager, which registers the device when a login is stored.
    /// </summary>
    public sealed class PushTokenService : FirebaseMessagingService
    {
        public override void OnNewToken(string token)
        {
            PersistentStorage.SaveData(Constants.PushNotificationKeys.FIREBASE_TOKEN_KEY, token, this);

            // Before the activity's first create the token is read back from storage there.
            var registrationManager = MainActivity.PushNotificationRegistrationManager;
            if (registrationManager == null)
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                registrationManager.RegistrationRequest.FirebaseToken = token;
                // Without a login the request would be refused and end the (absent) session.
                if (FreshIOC.Container.Resolve<IAuthenticationService>().CanAttemptRefresh())
                {
                    registrationManager.RegisterForPushNotifications();
                }
            });
        }
    }
}
