// Stand-in for Plugin.Fingerprint's CrossFingerprint (package not served): the one sensor of the device.
using System;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        internal static Func<object> CurrentActivityResolver;

        /// <summary>The sensor stand-in, for the host to set its availability and answer.</summary>
        public static FingerprintDevice Device { get; } = new FingerprintDevice();

        public static IFingerprint Current => Device;

        /// <summary>The Android activity that would show the system dialog; the stand-in shows none.</summary>
        public static void SetCurrentActivityResolver(Func<object> resolver)
        {
            CurrentActivityResolver = resolver;
        }
    }
}
