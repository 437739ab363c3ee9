/*
 * Starts the Android side of the app: it initializes Xamarin.Forms and its plugins, builds the app
 * through a Bootstrapper, and loads it into this activity. Before the app is loaded, it fills the
 * push registration request with a device id and any stored Firebase token. It then hands the app
 * any tapped push notification, from both the launch intent and later intents.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using FFImageLoading.Forms.Droid;
using ImageCircle.Forms.Plugin.Droid;
using Library;
using Plugin.CurrentActivity;
using Plugin.Fingerprint;
using UI.Common.Infrastructure;
using UI.Droid.DeviceSpecific;
using UI.Notifications;

namespace UI.Droid {
    /// <summary>
    /// With SingleTop, a notification tap while this activity is already on top arrives through
    /// OnNewIntent instead of creating a new instance. Orientation and screen-size changes do not
    /// recreate the activity.
    /// </summary>
    [Activity (
         Theme = "@style/Theme.Main",
         MainLauncher = false,
         ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
         LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
         ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize
     )]
    public sealed class MainActivity : Xamarin.Forms.Platform.Android.FormsApplicationActivity {            
        /// <summary>
        /// Assigned in OnCreate and read by HandleTappedNotification, so they are only usable after
        /// OnCreate has run.
        /// </summary>
        public static CyretixApp CyretixApp;
        public static IPushNotificationRegistrationManager PushNotificationRegistrationManager;

        protected override void OnCreate (Bundle bundle) {
            base.OnCreate (bundle);
            
            Xamarin.Forms.Forms.Init (this, bundle);
            ImageCircleRenderer.Init ();
            CachedImageRenderer.Init (true);

            CrossCurrentActivity.Current.Activity = this;
            // The fingerprint plugin asks for the activity each time it needs one, so it follows
            // whatever the current-activity plugin holds.
            CrossFingerprint.SetCurrentActivityResolver(() => CrossCurrentActivity.Current.Activity);

            Bootstrapper bootstrapper = new Bootstrapper();
            // Filled in before the app is resolved: its constructor registers for push when a
            // login is stored.
            PushNotificationRegistrationManager = bootstrapper.PushNotificationRegistrationManager;
                                               
            // A device id is generated only on first run and persisted, so later launches reuse
            // the same id.
            string deviceId;
            if (PersistentStorage.DoesContainData(Constants.PushNotificationKeys.DEVICE_ID_KEY)) {
                deviceId = PersistentStorage.GetData<string>(Constants.PushNotificationKeys.DEVICE_ID_KEY);
            } else {
                deviceId = Guid.NewGuid().ToString();
                PersistentStorage.SaveData(Constants.PushNotificationKeys.DEVICE_ID_KEY, deviceId, Android.App.Application.Context);
            }

            PushNotificationRegistrationManager.RegistrationRequest.DeviceId = deviceId;

            // Without a stored token, FirebaseToken is left as the request already had it.
            if (PersistentStorage.DoesContainData(Constants.PushNotificationKeys.FIREBASE_TOKEN_KEY)) {
                PushNotificationRegistrationManager.RegistrationRequest.FirebaseToken = PersistentStorage.GetData<string>(Constants.PushNotificationKeys.FIREBASE_TOKEN_KEY);
            }

            CyretixApp = bootstrapper.CyretixApp;

            // The secure flag blocks screenshots and recent-apps previews of the window; a missing
            // setting counts as false.
            if (bootstrapper.HardCacheWrapper.LoadOrDefault<bool>(Constants.HardCacheKeys.BIOMETRIC_READ_WHEN_FOREGROUND, false)) {
                this.Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            }
      
            LoadApplication (CyretixApp);

            // Covers a cold start from a notification tap, while OnNewIntent covers taps that
            // arrive while the activity is running.
            HandleTappedNotification(Intent);
        }

        protected override void OnNewIntent (Intent intent) {
            base.OnNewIntent (intent);
            HandleTappedNotification(intent);
        }
        
        void HandleTappedNotification (Intent intent) {
            // Intents without extras, such as a normal launcher start, carry no notification and
            // are ignored.
            if (intent.Extras == null) {
                return;
            }
       
            PushNotification pushNotification = ParsePushNotification(intent);
            if (pushNotification != null) {
                CyretixApp.NotificationTapped(pushNotification);
            }
        }

        public static PushNotification ParsePushNotification(Intent intent) {
            var notificationType = intent.Extras.Get(Constants.PushNotificationKeys.NOTIFICATION_TYPE_KEY);
            // Enum.TryParse also accepts numeric strings, so "99" would parse without being a
            // named member; IsDefined rejects such values. Other missing extras simply leave their
            // fields null.
            if (notificationType == null || !Enum.TryParse(notificationType.ToString(), out Library.Notifications.NotificationType notificationTypeParsed) || !Enum.IsDefined(typeof(Library.Notifications.NotificationType), notificationTypeParsed)) {
                return null;
            }

            return new PushNotification {
                    Title = intent.Extras.Get(Constants.PushNotificationKeys.TITLE_KEY)?.ToString(),
                    Message = intent.Extras.Get(Constants.PushNotificationKeys.MESSAGE_KEY)?.ToString(),
                    ResourceId = intent.Extras.Get(Constants.PushNotificationKeys.RESOURCE_ID_KEY)?.ToString(),
                    NotificationType = notificationTypeParsed,
                    NotificationId = intent.Extras.Get(Constants.PushNotificationKeys.GCM_MESSAGE_ID_KEY)?.ToString()
                };
        }
    }
}
