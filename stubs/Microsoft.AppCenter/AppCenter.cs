// Stand-in for Microsoft.AppCenter's AppCenter (package not served): instead of the analytics service, the
// started services append one line per event to analytics.log in the app data folder (env var APP_DATA_DIR,
// by default Cyretix under the system temp folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        private static readonly HashSet<Type> StartedServices = new HashSet<Type>();
        private static readonly object Lock = new object();

        /// <summary>Starts the given services; events of a service that was never started are dropped.</summary>
        public static void Start(string appSecret, params Type[] services)
        {
            lock (Lock)
            {
                StartedServices.UnionWith(services);
            }
            Append("start", string.Join(", ", services.Select(s => s.Name)));
        }

        internal static void Append(Type service, string kind, string text)
        {
            lock (Lock)
            {
                if (!StartedServices.Contains(service))
                {
                    return;
                }
            }
            Append(kind, text);
        }

        private static void Append(string kind, string text)
        {
            var folder = Environment.GetEnvironmentVariable("APP_DATA_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetTempPath(), "Cyretix");
            }
            lock (Lock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "analytics.log"), $"{DateTime.UtcNow:o}\t{kind}\t{text}{Environment.NewLine}");
            }
        }
    }
}
