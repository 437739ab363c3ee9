/*
 * Observable list of one day's schedule items with their shared date, which the grouping helper
 * sets from the day's date key.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Library.Schedule;

namespace UI.Schedule
{
    public sealed class ScheduleItemsPerDay : ObservableCollection<IScheduleItem>
    {
        public DateTime ScheduleDate { get; }

        public ScheduleItemsPerDay(IEnumerable<IScheduleItem> items, DateTime scheduleDate) : base(items)
        {
            ScheduleDate = scheduleDate;
        }
    }
}
