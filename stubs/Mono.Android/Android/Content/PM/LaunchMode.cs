// Stand-in for Mono.Android's LaunchMode (manifest value of an activity).
namespace Android.Content.PM
{
    public enum LaunchMode
    {
        SingleTop = 1
    }
}
