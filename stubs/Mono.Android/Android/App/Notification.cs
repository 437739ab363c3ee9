// Stand-in for Mono.Android's Notification: what a posted notification shows and the intent its tap
// starts.
namespace Android.App
{
    public sealed partial class Notification
    {
        public string Title { get; private set; }

        public string Text { get; private set; }

        public PendingIntent ContentIntent { get; private set; }
    }
}
