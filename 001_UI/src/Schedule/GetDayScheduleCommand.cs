/*
 * Finds the day group in the page model's full schedule whose date equals the selected day and
 * publishes its items as the day schedule.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace UI.Schedule
{
    public sealed class GetDayScheduleCommand : IGetDayScheduleCommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var pageModel = (ISchedulePageModel)parameter;

            // FirstOrDefault yields null when no group matches, and the null check below then
            // leaves the day schedule empty.
            var scheduleItemsPerDay = pageModel.FullSchedule.FirstOrDefault(f => f.ScheduleDate == pageModel.SelectedDay.Date);
            pageModel.DaySchedule = new ObservableCollection<Library.Schedule.IScheduleItem>(scheduleItemsPerDay?.ToList() ?? new List<Library.Schedule.IScheduleItem>());
        }

        public event EventHandler CanExecuteChanged;
    }
}
