/*
 * Takes a full sequence of schedule items and a game filter type, and returns the filtered
 * sequence.
 */
using System.Collections.Generic;
using Library.Games;
using Library.Schedule;

namespace UI.Schedule
{
    public interface IScheduleFilterHelper
    {
        IEnumerable<IScheduleItem> FilterSchedule(IEnumerable<IScheduleItem> fullSchedule, GameFilterType filter);
    }
}
