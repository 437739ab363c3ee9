/*
 * Asynchronously updates one bindable per-day schedule collection from another; the source is the
 * first argument and the destination the second.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace UI.Schedule
{
    public interface IScheduleUpdater
    {
        Task Update(ObservableCollection<ScheduleItemsPerDay> sourceDays, ObservableCollection<ScheduleItemsPerDay> destinationDays);
    }
}
