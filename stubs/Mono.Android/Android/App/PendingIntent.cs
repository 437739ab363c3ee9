// Stand-in for Mono.Android's PendingIntent: the intent a notification tap starts. Intent lets a host
// deliver that tap to the activity.
using Android.Content;

namespace Android.App
{
    public sealed class PendingIntent
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        public Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent);
        }
    }
}
