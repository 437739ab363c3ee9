/*
 * Chooses the day group and item a schedule list scrolls to for a target date, and returns null
 * when there are no days. The days are taken to be in date order, as the grouping helper produces
 * them. iOS targets the first item of the target day or the next later day. Other platforms target
 * the last item of an earlier day and fall back to the first item of the first day.
 */
using System.Collections.Generic;
using System.Linq;
using UI.Common.Wrappers;

namespace UI.Schedule
{
    public sealed class ScrollTargetItemHelper : IScrollTargetItemHelper
    {
        private readonly IDeviceWrapper _deviceWrapper;

        public ScrollTargetItemHelper(IDeviceWrapper deviceWrapper)
        {
            _deviceWrapper = deviceWrapper;
        }

        public ScheduleScrollTarget GetScrollTarget(IEnumerable<ScheduleItemsPerDay> days, System.DateTime targetDate)
        {
            if (days == null || !days.Any())
            {
                return null;
            }

            var daysArray = days.ToArray();

            // On iOS the first day on or after the target is used; with days 3, 5, 8 and target 4
            // that is day 5.
            if (_deviceWrapper.OS == "iOS")
            {
                var targetDay = daysArray.FirstOrDefault(d => d.ScheduleDate.Date >= targetDate.Date);

                if (targetDay == null)
                {
                    // This is reached only when every day precedes the target and the days are not
                    // empty, so Last always finds a match.
                    var lastDayBeforeTargetDate = daysArray.Last(d => d.ScheduleDate.Date < targetDate.Date);
                    return new ScheduleScrollTarget { Day = lastDayBeforeTargetDate, Item = lastDayBeforeTargetDate.First() };
                }

                return new ScheduleScrollTarget { Day = targetDay, Item = targetDay.First() };
            }

            // If the target date has its own day, the last item of the day before it is used; with
            // days 3, 5, 8 and target 5 that is day 3's last item.
            var lastDayPrecedingTargetDay = daysArray.LastOrDefault(d => d.ScheduleDate.Date < targetDate.Date);

            if (lastDayPrecedingTargetDay != null)
            {
                var targetDayExists = daysArray.FirstOrDefault(d => d.ScheduleDate.Date == targetDate.Date) != null;

                if (targetDayExists)
                {
                    return new ScheduleScrollTarget
                    {
                        Day = lastDayPrecedingTargetDay,
                        Item = lastDayPrecedingTargetDay.Last()
                    };
                }

                // When the target date has no day of its own, the code goes back one more day.
                // With target 6 the preceding day is 5, so day 3's last item is used.
                var dayBeforeLastPrecedingDay = daysArray.LastOrDefault(d => d.ScheduleDate.Date < lastDayPrecedingTargetDay.ScheduleDate.Date);
                if (dayBeforeLastPrecedingDay != null)
                {
                    return new ScheduleScrollTarget
                    {
                        Day = dayBeforeLastPrecedingDay,
                        Item = dayBeforeLastPrecedingDay.Last()
                    };
                }
            }

            // This is reached when no suitable earlier day exists, for example target 3 or target
            // 4 with days 3, 5, 8. The first day's first item is used.
            var firstDay = daysArray.First();

            return new ScheduleScrollTarget
            {
                Day = firstDay,
                Item = firstDay.First()
            };
        }
    }
}
