// Stand-in for Plugin.CurrentActivity's CrossCurrentActivity: the one holder of the current activity.
namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
        public static CurrentActivity Current { get; } = new CurrentActivity();
    }
}
