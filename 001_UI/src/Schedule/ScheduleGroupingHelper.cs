using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace UI.Schedule
{
    public sealed class ScheduleGroupingHelper : IScheduleGroupingHelper
    {
        /// <summary>
        /// Always yields a group for today. Days are ordered by start time, and items within a day
        /// keep that order.
        /// </summary>
        public ObservableCollection<ScheduleItemsPerDay> GroupScheduleItemsByDay(IEnumerable<Library.Schedule.IScheduleItem> scheduleItems)
        {
            var scheduleItemsList = scheduleItems.ToList();

            // The API will return an empty schedule item only when the team has no games on today's date. Remove the API-provided empty items and construct one ourselves, using today's date
            var now = Library.Common.SystemTime.Now();
            scheduleItemsList.RemoveAll(i => i is EmptyScheduleItem);
            // Only adds the placeholder when no real item falls on today, so today never gets
            // both.
            if (scheduleItemsList.All(i => i.StartTime.Date != now.Date))
            {
                scheduleItemsList.Add(new EmptyScheduleItem { StartTime = now });
            }

            return new ObservableCollection<ScheduleItemsPerDay>(GroupUp(scheduleItemsList));
        }

        static IEnumerable<ScheduleItemsPerDay> GroupUp(IEnumerable<Library.Schedule.IScheduleItem> items)
        {
            return items
                .OrderBy(scheduleItem => scheduleItem.StartTime)
                .GroupBy(scheduleItem => scheduleItem.StartTime.Date)
                .Select(dailyGroup => new ScheduleItemsPerDay(dailyGroup, dailyGroup.Key));
        }
    }
}
