// Stand-in for Mono.Android's Window: keeps the flags an activity sets on its window, so a host can
// tell that, for example, FLAG_SECURE is on.
namespace Android.Views
{
    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            Flags = (Flags & ~mask) | (flags & mask);
        }
    }
}
