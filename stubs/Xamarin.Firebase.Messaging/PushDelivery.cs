// Stand-in for the push service's delivery to the device: there is no push service here, so a host
// hands in a token or a message, and, as the system does, the FirebaseMessagingService the app
// declares with [Service] and an [IntentFilter] for Firebase's messaging event is created and called,
// on the caller's thread (a background thread, as on a device), not the main thread. With no service
// declared for that event, nothing is delivered.
using System;
using System.Linq;
using System.Reflection;
using Android.App;

namespace Firebase.Messaging
{
    public static class PushDelivery
    {
        private const string MESSAGING_EVENT = "com.google.firebase.MESSAGING_EVENT";

        public static void DeliverToken(string token)
        {
            CreateService()?.OnNewToken(token);
        }

        public static void DeliverMessage(RemoteMessage message)
        {
            CreateService()?.OnMessageReceived(message);
        }

        private static FirebaseMessagingService CreateService()
        {
            var name = typeof(FirebaseMessagingService).Assembly.GetName().Name;
            var serviceType = AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => assembly.GetReferencedAssemblies().Any(reference => reference.Name == name))
                .SelectMany(assembly => assembly.GetTypes())
                .FirstOrDefault(type => type.IsSubclassOf(typeof(FirebaseMessagingService))
                    && type.IsDefined(typeof(ServiceAttribute), false)
                    && type.GetCustomAttributes<IntentFilterAttribute>(false).Any(filter => filter.Actions.Contains(MESSAGING_EVENT)));
            return serviceType == null ? null : (FirebaseMessagingService)Activator.CreateInstance(serviceType);
        }
    }
}
