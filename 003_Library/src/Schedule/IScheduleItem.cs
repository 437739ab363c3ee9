/*
 * A timed schedule entry with a start, an end, and a check of update equality against another
 * item.
 */
using System;

namespace Library.Schedule
{
    public interface IScheduleItem
    {
        DateTime StartTime { get; set; }
        DateTime EndTime { get; set; }
        bool IsEqualForUpdate(IScheduleItem item);
    }
}
