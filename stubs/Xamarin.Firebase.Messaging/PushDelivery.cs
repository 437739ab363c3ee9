// Stand-in for the push service's delivery to the device: there is no push service here, so a host
// hands in a token or a message, and, as the system does for the services an app declares, each
// concrete FirebaseMessagingService subclass in the loaded app assemblies is created and called, on
// the caller's thread (a background thread, as on a device), not the main thread.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Messaging
{
    public static class PushDelivery
    {
        public static void DeliverToken(string token)
        {
            foreach (var service in CreateServices())
            {
                service.OnNewToken(token);
            }
        }

        public static void DeliverMessage(RemoteMessage message)
        {
            foreach (var service in CreateServices())
            {
                service.OnMessageReceived(message);
            }
        }

        private static IEnumerable<FirebaseMessagingService> CreateServices()
        {
            var name = typeof(FirebaseMessagingService).Assembly.GetName().Name;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => assembly.GetReferencedAssemblies().Any(reference => reference.Name == name))
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.IsSubclassOf(typeof(FirebaseMessagingService)) && !type.IsAbstract)
                .Select(type => (FirebaseMessagingService)Activator.CreateInstance(type))
                .ToList();
        }
    }
}
