/*
 * Schedule page model with two views: every item grouped by day, and a single selected day with
 * its items. IsListMode is read-only here, so callers cannot switch views through this contract.
 * Changes are signalled by a trigger flag plus an event type and an optional day. Scrolling goes
 * through a scroll target. Callers can also force a refresh or redraw the calendar dots.
 */
using System;
using System.Collections.ObjectModel;
using Library.Schedule;
using UI.Common.Wrappers;
using UI.Notifications;

namespace UI.Schedule
{
    public interface ISchedulePageModel : INotificationHandler, INavigablePageModel
    {
        ObservableCollection<ScheduleItemsPerDay> FullSchedule { get; set; }
        IGetScheduleCommand GetScheduleCommand { get; }
        ScheduleScrollTarget ScheduleScrollTarget { get; set; }
        IScheduleItem NavigationTargetScheduleItem { get; set; }
        /// <summary>
        /// Nullable, so a signalled change does not have to name a day.
        /// </summary>
        DateTime? UpdatedScheduleDay { get; set; }
        bool ScheduleChangeEventTrigger { get; set; }
        ScheduleChangeEventType ScheduleChangeEventType { get; set; }
        ScheduleFilterOption ScheduleFilterOption { get; set; }

        bool IsListMode { get; }
        DateTime SelectedDay { get; set; }
        IGetDayScheduleCommand GetDayScheduleCommand { get; }
        ObservableCollection<IScheduleItem> DaySchedule { get; set; }
        bool IsRequestingForcedRefresh { get; set; }
        bool IsFilterChanging { get; set; }
        void RefreshCalendarDots();
    }
}
