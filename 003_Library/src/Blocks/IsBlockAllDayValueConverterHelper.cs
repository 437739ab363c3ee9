/*
 * Defines an all-day block as a single date running from 00:00 to at least 23:59, tests blocks
 * against that rule, and reshapes blocks to fit it.
 */
using System;

namespace Library.Blocks
{
    public static class IsBlockAllDayValueConverterHelper
    {
        public static TimeSpan BlockAllDayStartTime
        {
            get { return new TimeSpan(0, 0, 0, 0); }
        }

        public static TimeSpan BlockAllDayEndTime
        {
            // The end is 23:59 rather than the next midnight, so it stays on the same date as the
            // start.
            get { return new TimeSpan(0, 23, 59, 0); }
        }

        /// <summary>
        /// For example, 00:00 to 23:59:30 on one day counts as all day; ending at 23:58, or
        /// starting and ending on different dates, does not.
        /// </summary>
        public static bool IsBlockAllDay(BlockOverview blockOverview)
        {
            // All day block
            if (blockOverview.StartTime.Date == blockOverview.EndTime.Date &&
                blockOverview.StartTime.TimeOfDay == BlockAllDayStartTime &&
                blockOverview.EndTime.TimeOfDay >= BlockAllDayEndTime)
            {
                return true;
            }

            return false;
        }

        public static BlockOverview MakeBlockAllDay(BlockOverview blockOverview)
        {
            // Changes the passed block in place and returns the same object. Each end keeps its
            // own date, so a block spanning two dates still fails IsBlockAllDay afterwards.
            blockOverview.StartTime = blockOverview.StartTime.Date.Add(BlockAllDayStartTime);
            blockOverview.EndTime = blockOverview.EndTime.Date.Add(BlockAllDayEndTime);

            return blockOverview;
        }
    }
}
