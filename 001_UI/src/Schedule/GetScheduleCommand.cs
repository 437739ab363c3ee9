/*
 * Loads the schedule into a schedule page model when the cache is stale, a refresh is forced,
 * sidebar notifications are pending, or the filter is changing. The async work is a static method
 * handed to the AsyncCommand base, so every service arrives as an argument. Only the hard cache is
 * also kept as a field, for ClearCache. Fetched items are filtered and grouped by day, saved
 * unfiltered to the hard cache, and the day view is then rebuilt through the page model's day
 * schedule command.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Library;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.Schedule
{
    public sealed class GetScheduleCommand : AsyncCommand<bool>, IGetScheduleCommand
    {
        private readonly IHardCacheWrapper _hardCache;

        public GetScheduleCommand(
            IScheduleService scheduleService,
            IScheduleFilterHelper filterHelper,
            IScheduleGroupingHelper groupingHelper,
            IHardCacheWrapper hardCache,
            IScheduleUpdater updater,
            Notifications.IPushNotificationRegistrationManager pushManager)
            : base(async o => await GetScheduleAsync(scheduleService, filterHelper, groupingHelper, hardCache, updater, pushManager, o))
        {
            _hardCache = hardCache;
        }

        private static async Task<bool> GetScheduleAsync(IScheduleService scheduleService, IScheduleFilterHelper filterHelper,
            IScheduleGroupingHelper groupingHelper, IHardCacheWrapper hardCache, IScheduleUpdater updater,
            Notifications.IPushNotificationRegistrationManager pushManager, object o)
        {
            var pageModel = (ISchedulePageModel)o;

            // The cache counts as valid only when its timestamp checks out, no forced refresh was
            // requested and no sidebar notifications are waiting. Any one of these failing makes
            // GetSchedule receive true.
            var isCacheValid = scheduleService.IsScheduleCacheTimestampValid() &&
                               !pageModel.IsRequestingForcedRefresh && !pageModel.SidebarNotifications.Any();

            // A filter change with a valid cache still runs the whole pipeline, but GetSchedule
            // receives false.
            if (!isCacheValid || pageModel.IsFilterChanging)
            {
                // update schedule
                var items = await scheduleService.GetSchedule(!isCacheValid);

                pageModel.IsRequestingForcedRefresh = false;

                // Register for Push Notifications - inside here on purpose: First time app on device -> we want to know which schedule it has, re-register for notifications upon refresh
                pushManager.RegisterForPushNotifications();

                var filteredSchedule = filterHelper.FilterSchedule(items, pageModel.ScheduleFilterOption.FilterType);
                var groupedSchedule = groupingHelper.GroupScheduleItemsByDay(filteredSchedule);

                // The grouped result replaces FullSchedule only when nothing is loaded yet or the
                // filter is changing. Otherwise the existing collection stays and is passed to the
                // updater below together with the new grouping.
                if (pageModel.FullSchedule == null || pageModel.FullSchedule.Count == 0 || pageModel.IsFilterChanging)
                {
                    pageModel.FullSchedule = groupedSchedule;
                    pageModel.IsFilterChanging = false;
                }

                // Always cache what the model contains - group / filter happens afterwards
                hardCache.Save(Constants.HardCacheKeys.SCHEDULE, items);

                // Clear game updated alert
                pageModel.ClearSidebarNotifications();

                // This is a reference comparison. It is true only when the branch above kept the
                // old collection, and the update runs only when the cache was stale.
                if (pageModel.FullSchedule != groupedSchedule && !isCacheValid)
                {
                    await updater.Update(groupedSchedule, pageModel.FullSchedule);
                }

                pageModel.RefreshCalendarDots();

                // The trigger becomes true whenever a change event type other than None is
                // recorded. The day view is rebuilt after FullSchedule is final.
                pageModel.ScheduleChangeEventTrigger = pageModel.ScheduleChangeEventType != ScheduleChangeEventType.None;
                pageModel.GetDayScheduleCommand.Execute(pageModel);
            }

            return true;
        }

        /// <summary>
        /// Overwrites the cached schedule with a new empty CachedScheduleList rather than removing
        /// the key.
        /// </summary>
        public void ClearCache()
        {
            _hardCache.Save(Constants.HardCacheKeys.SCHEDULE, new CachedScheduleList());
        }
    }
}
