// Stand-in for Mono.Android's PendingIntentFlags.
using System;

namespace Android.App
{
    [Flags]
    public enum PendingIntentFlags
    {
        Immutable = 0x4000000,
        UpdateCurrent = 0x8000000
    }
}
