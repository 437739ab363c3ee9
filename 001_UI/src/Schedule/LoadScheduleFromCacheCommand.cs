/*
 * Fills the schedule page from the persisted schedule cache. It loads the stored list, applies the
 * page's current filter, groups the result by day and refreshes the calendar dots. The parameter
 * must be the concrete SchedulePageModel, not just the interface.
 */
using System;
using System.Linq;
using Library;
using UI.Common.Wrappers;

namespace UI.Schedule
{
    public class LoadScheduleFromCacheCommand : ILoadScheduleFromCacheCommand
    {
        private readonly IHardCacheWrapper _hardCache;
        private readonly IScheduleGroupingHelper _groupingHelper;
        private readonly IScheduleFilterHelper _filterHelper;

        public LoadScheduleFromCacheCommand(IHardCacheWrapper hardCache,
                                            IScheduleGroupingHelper groupingHelper,
                                            IScheduleFilterHelper filterHelper)
        {
            _hardCache = hardCache;
            _groupingHelper = groupingHelper;
            _filterHelper = filterHelper;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var pageModel = (SchedulePageModel)parameter;

            CachedScheduleList cachedSchedule;
            // Any exception while loading is treated like an empty cache instead of being
            // propagated to the caller.
            try
            {
                cachedSchedule = _hardCache.LoadOrDefault(Constants.HardCacheKeys.SCHEDULE, new CachedScheduleList());
            }
            catch (Exception)
            {
                cachedSchedule = new CachedScheduleList();
            }
            // With nothing cached, the page keeps whatever schedule it already holds; FullSchedule
            // is not cleared.
            if (cachedSchedule.Any())
            {
                var filteredSchedule = _filterHelper.FilterSchedule(cachedSchedule, pageModel.ScheduleFilterOption.FilterType);
                pageModel.FullSchedule = _groupingHelper.GroupScheduleItemsByDay(filteredSchedule);
                pageModel.RefreshCalendarDots();
            }
        }

        public event EventHandler CanExecuteChanged;
    }
}
