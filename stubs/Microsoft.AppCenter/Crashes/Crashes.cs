// Stand-in for Microsoft.AppCenter.Crashes' Crashes (package not served): logs each reported error.
using System;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception)
        {
            AppCenter.Append(typeof(Crashes), "error", $"{exception.GetType().FullName}: {exception.Message}");
        }
    }
}
