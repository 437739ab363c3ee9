/*
 * Applies a source schedule item to a destination item and returns a schedule item.
 */
using Library.Schedule;

namespace UI.Schedule
{
    public interface IScheduleUpdateMapper
    {
        IScheduleItem UpdateScheduleItem(IScheduleItem source, IScheduleItem destination);
    }
}
