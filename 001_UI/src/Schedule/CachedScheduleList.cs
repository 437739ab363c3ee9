using System.Collections.Generic;
using Library.Schedule;
using Newtonsoft.Json;

namespace UI.Schedule
{
    /// <summary>
    /// Wraps the cached items so ScheduleJsonConverter can write them as a plain array and restore
    /// concrete types.
    /// </summary>
    [JsonConverter(typeof(ScheduleJsonConverter))]
    public sealed class CachedScheduleList : IEnumerable<IScheduleItem>
    {
        private readonly IEnumerable<IScheduleItem> _items;

        public CachedScheduleList()
        {
            _items = new List<IScheduleItem>();
        }

        /// <summary>
        /// The sequence is stored as given, not copied.
        /// </summary>
        public CachedScheduleList(IEnumerable<IScheduleItem> items)
        {
            _items = items;
        }

        public IEnumerator<IScheduleItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
