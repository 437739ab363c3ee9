using System.Threading;
using Android.App;
using Android.Content;
using Firebase.Messaging;
using FreshMvvm;
using Library;
using Library.Authentication;
using UI.Common.Analytics;
using UI.Droid.DeviceSpecific;
using Xamarin.Forms;

namespace UI.Droid.Notifications
{
    /// <summary>
    /// The app's push service: Firebase hands it both the device's push token and the push messages.
    /// A token is stored for later starts and, while the activity is up, given to the registration
    /// manager, which registers the device when a login is stored. Each message becomes a
    /// notification whose tap opens MainActivity with the message's fields as extras. While the app
    /// runs it goes straight to the menu's sidebar; otherwise it is kept in the sidebar store until
    /// the app wakes up.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public sealed class PushNotificationService : FirebaseMessagingService
    {
        private static readonly string[] _dataKeys =
        {
            Constants.PushNotificationKeys.NOTIFICATION_TYPE_KEY,
            Constants.PushNotificationKeys.TITLE_KEY,
            Constants.PushNotificationKeys.MESSAGE_KEY,
            Constants.PushNotificationKeys.RESOURCE_ID_KEY,
            Constants.PushNotificationKeys.GCM_MESSAGE_ID_KEY
        };
        private static int _lastNotificationId;

        public override void OnMessageReceived(RemoteMessage message)
        {
            var intent = new Intent(this, typeof(MainActivity));
            foreach (var key in _dataKeys)
            {
                intent.PutExtra(key, message.Data.TryGetValue(key, out var value) ? value : null);
            }

            if (message.MessageId != null)
            {
                intent.PutExtra(Constants.PushNotificationKeys.GCM_MESSAGE_ID_KEY, message.MessageId);
            }

            // Read as a tap would read it, so a type the app does not know is dropped here too.
            var pushNotification = MainActivity.ParsePushNotification(intent);
            if (pushNotification == null)
            {
                return;
            }

            if (CyretixApp.IsRunning)
            {
                Device.BeginInvokeOnMainThread(() => MainActivity.CyretixApp.SidebarNotificationReceived(pushNotification));
            }
            else
            {
                new SidebarNotificationStore().AddNotification(pushNotification);
            }

            AppCenterAnalytics.LogPushNotificationReceived(pushNotification);

            // A request code per notification keeps each tap's extras apart.
            var notificationId = Interlocked.Increment(ref _lastNotificationId);
            var notification = new Notification.Builder(this)
                .SetContentTitle(pushNotification.Title)
                .SetContentText(pushNotification.Message)
                .SetAutoCancel(true)
                .SetContentIntent(PendingIntent.GetActivity(this, notificationId, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable))
                .Build();
            NotificationManager.FromContext(this).Notify(notificationId, notification);
        }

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
