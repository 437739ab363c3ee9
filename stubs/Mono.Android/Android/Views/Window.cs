// Stand-in for Mono.Android's Window: there is no screen to capture here, so the flags an activity
// sets on its window (FLAG_SECURE) change nothing.
namespace Android.Views
{
    public class Window
    {
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
        }
    }
}
