/*
 * Placeholder schedule entry holding only a time span; any two such entries match each other for
 * updates.
 */
using System;
using Library.Schedule;

namespace UI.Schedule
{
    public sealed class EmptyScheduleItem : IScheduleItem
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public bool IsEqualForUpdate(IScheduleItem item)
        {
            return item is EmptyScheduleItem;
        }
    }
}
