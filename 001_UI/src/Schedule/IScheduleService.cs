/*
 * A cached schedule source: fetch it asynchronously (forceFresh is false unless passed), check
 * whether the cache timestamp is still valid, and add or remove items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Library.Common;
using Library.Schedule;

namespace UI.Schedule
{
    public interface IScheduleService : ICachedItem
    {
        Task<IEnumerable<IScheduleItem>> GetSchedule(bool forceFresh = false);
        bool IsScheduleCacheTimestampValid();
        void AddItemsToSchedule(IEnumerable<IScheduleItem> itemsToAdd);
        void RemoveItemsFromSchedule(IEnumerable<IScheduleItem> itemsToRemove);
    }
}
