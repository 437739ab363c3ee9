// Stand-in for Mono.Android's WindowManagerFlags: the window flags the app sets.
using System;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        Secure = 0x2000
    }
}
