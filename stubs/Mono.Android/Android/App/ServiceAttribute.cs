// Stand-in for Mono.Android's ServiceAttribute: declares a service in the manifest, so the system
// may start it. PushDelivery delivers only to a service declared this way.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
    }
}
