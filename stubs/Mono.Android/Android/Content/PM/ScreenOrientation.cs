// Stand-in for Mono.Android's ScreenOrientation (manifest value of an activity).
namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }
}
