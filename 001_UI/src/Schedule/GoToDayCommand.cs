/*
 * Sets the schedule page's scroll target within its full schedule for the pending day, or for the
 * current time when none is pending. It then clears the pending day, so later calls fall back to
 * now.
 */
using System;

namespace UI.Schedule
{
    public sealed class GoToDayCommand : IGoToDayCommand
    {
        private readonly IScrollTargetItemHelper _scrollTargetItemHelper;

        public GoToDayCommand(IScrollTargetItemHelper scrollTargetItemHelper)
        {
            _scrollTargetItemHelper = scrollTargetItemHelper;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var pageModel = (ISchedulePageModel)parameter;
            pageModel.ScheduleScrollTarget = _scrollTargetItemHelper.GetScrollTarget(pageModel.FullSchedule, pageModel.UpdatedScheduleDay ?? Library.Common.SystemTime.Now());
            pageModel.UpdatedScheduleDay = null;
        }

        public event EventHandler CanExecuteChanged;
    }
}
