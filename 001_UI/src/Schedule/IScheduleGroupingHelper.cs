/*
 * Groups a sequence of schedule items into per-day entries, returned as a bindable collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Library.Schedule;

namespace UI.Schedule
{
    public interface IScheduleGroupingHelper
    {
        ObservableCollection<ScheduleItemsPerDay> GroupScheduleItemsByDay(IEnumerable<IScheduleItem> scheduleItems);
    }
}
