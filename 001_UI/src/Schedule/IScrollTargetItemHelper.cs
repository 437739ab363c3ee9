/*
 * Picks a scroll target among per-day schedule groups for a given date.
 */
using System;
using System.Collections.Generic;

namespace UI.Schedule
{
    public interface IScrollTargetItemHelper
    {
        ScheduleScrollTarget GetScrollTarget(IEnumerable<ScheduleItemsPerDay> days, DateTime targetDate);
    }
}
