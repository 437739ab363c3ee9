// Stand-in for Plugin.CurrentActivity's current-activity holder: the activity the app last set.
namespace Plugin.CurrentActivity
{
    public sealed class CurrentActivity
    {
        public Android.App.Activity Activity { get; set; }
    }
}
