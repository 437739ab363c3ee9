/*
 * Merges a freshly grouped schedule into an existing observable one in place, editing the
 * destination collections rather than replacing them. Days are matched by date and items by
 * IsEqualForUpdate. Changed items go through the update mapper, new ones are added and missing
 * ones removed. Items and days are re-sorted only when something was added. A 25 ms delay follows
 * each source day.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Library.Schedule;
using UI.Common.CustomElements;
using UI.Common.Wrappers;

namespace UI.Schedule
{
    public sealed class ScheduleUpdater : IScheduleUpdater
    {
        private readonly IJsonConvertWrapper _jsonConvert;
        private readonly IScheduleUpdateMapper _updateMapper;

        public ScheduleUpdater(IJsonConvertWrapper jsonConvert, IScheduleUpdateMapper updateMapper)
        {
            _jsonConvert = jsonConvert;
            _updateMapper = updateMapper;
        }

        public async Task Update(ObservableCollection<ScheduleItemsPerDay> sourceDays, ObservableCollection<ScheduleItemsPerDay> destinationDays)
        {
            var dayAdded = false;
            foreach (var sourceDay in sourceDays) // day level
            {
                // Days match only on exact ScheduleDate equality.
                var matchingDay = destinationDays.FirstOrDefault(d => d.ScheduleDate == sourceDay.ScheduleDate);
                if (matchingDay != null) // Day exists
                {
                    var itemAdded = false;
                    foreach (var sourceItem in sourceDay) // item level
                    {
                        var matchingItem = matchingDay.FirstOrDefault(d => d.IsEqualForUpdate(sourceItem)); // game or block itself
                        if (matchingItem != null)  // game or block exists
                        {
                            // An item counts as changed when its serialized JSON differs.
                            // Identical JSON skips the mapper call entirely.
                            if (_jsonConvert.Serialize(matchingItem) != _jsonConvert.Serialize(sourceItem))
                            {
                                _updateMapper.UpdateScheduleItem(sourceItem, matchingItem);
                            }
                        }
                        else // game or block does not exist, add it
                        {
                            // The source item object itself is inserted into the destination day.
                            matchingDay.Add(sourceItem);
                            itemAdded = true;
                        }
                    }

                    // The removal scan runs when the counts differ or an item was added. For
                    // example, one item added and one dropped leaves the counts equal, so
                    // itemAdded is what triggers the scan.
                    if (matchingDay.Count != sourceDay.Count || itemAdded) // removal
                    {
                        // Candidates are collected first, because the day cannot be modified while
                        // it is being enumerated.
                        var removeCandidates = new List<IScheduleItem>(); // item which will be removed
                        foreach (var destinationItem in matchingDay) // destination day level
                        {
                            if (sourceDay.FirstOrDefault(d => d.IsEqualForUpdate(destinationItem)) == null) // source doesn't contain this destination item
                            {
                                removeCandidates.Add(destinationItem);
                            }
                        }

                        foreach (var removeCandidate in removeCandidates)
                        {
                            matchingDay.Remove(removeCandidate);
                        }
                    }

                    if (itemAdded)
                    {
                        // Order within days by start time
                        matchingDay.Sort((a, b) => a.StartTime.CompareTo(b.StartTime));
                    }
                }
                else // day doesn't exist
                {
                    destinationDays.Add(sourceDay);
                    dayAdded = true;
                }

                // This day-level scan sits inside the source-day loop, so it can run once per
                // source day. Once dayAdded is set, it repeats on every later iteration.
                if (destinationDays.Count != sourceDays.Count || dayAdded)
                {
                    var removeCandidates = new List<ScheduleItemsPerDay>();
                    foreach (var destinationRemovalCandidate in destinationDays)
                    {
                        if (sourceDays.FirstOrDefault(d => d.ScheduleDate == destinationRemovalCandidate.ScheduleDate) == null)
                        {
                            removeCandidates.Add(destinationRemovalCandidate);
                        }
                    }

                    foreach (var removeCandidate in removeCandidates)
                    {
                        destinationDays.Remove(removeCandidate);
                    }
                }

                // Helps keep things thread responsive
                await Task.Delay(25);
            }

            // Days are re-sorted only if one was added; removals leave the existing order intact.
            if (dayAdded)
            {
                // Order by date
                destinationDays.Sort((a, b) => a.ScheduleDate.CompareTo(b.ScheduleDate));
            }
        }
    }
}
