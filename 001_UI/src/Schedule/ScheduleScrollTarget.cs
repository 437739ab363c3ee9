/*
 * Pairs a schedule day with the item in it to scroll to.
 */
using Library.Schedule;

namespace UI.Schedule
{
    public sealed class ScheduleScrollTarget
    {
        public ScheduleItemsPerDay Day { get; set; }
        public IScheduleItem Item { get; set; }
    }
}
