// Stand-in for Mono.Android's NotificationManager: there is no notification tray, so it keeps the last
// posted notification, for a host to show it and to tap it (deliver its ContentIntent's Intent
// to the activity).
using Android.Content;

namespace Android.App
{
    public sealed class NotificationManager
    {
        private static readonly NotificationManager _instance = new NotificationManager();

        private NotificationManager()
        {
        }

        public static Notification LastPosted { get; private set; }

        public static NotificationManager FromContext(Context context)
        {
            return _instance;
        }

        public void Notify(int id, Notification notification)
        {
            LastPosted = notification;
        }
    }
}
