// Stand-in for Microsoft.AppCenter.Analytics' Analytics (package not served): logs each event with its properties.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties)
        {
            AppCenter.Append(typeof(Analytics), "event", name + "\t" + string.Join("; ", properties.Select(p => $"{p.Key}={p.Value}")));
        }
    }
}
