// Stand-in for Mono.Android's ScreenOrientation (manifest value of an activity).
namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }
}
