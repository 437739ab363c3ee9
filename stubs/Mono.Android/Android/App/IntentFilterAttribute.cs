// Stand-in for Mono.Android's IntentFilterAttribute: the actions a declared component is started
// for. PushDelivery reads them to find the service declared for Firebase's messaging event.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }
}
