/*
 * Holds replaceable delegates for the local and UTC clocks. The static constructor points them at
 * the real clock, and ResetToDefault restores them after a substitution.
 */
using System;

namespace Library.Common
{
    public static class SystemTime
    {
        static SystemTime()
        {
            ResetToDefault();
        }

        public static Func<DateTime> Now;
        public static Func<DateTime> UtcNow;

        public static void ResetToDefault()
        {
            Now = () => DateTime.Now;
            UtcNow = () => DateTime.UtcNow;
        }
    }
}
