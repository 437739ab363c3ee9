// Stand-in for Mono.Android's Android.Runtime namespace, which the activity imports: its attribute
// that keeps a member from the linker. There is no linker here, so it marks nothing.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
    }
}
