/*
 * Fetches games and blocks concurrently and merges them into one in-memory list. That list is
 * served until it is seven minutes old or a fresh load is forced. Callers can add or remove items
 * in the cached list directly. Clearing the cache drops only the timestamp, so the next read
 * refetches while the previous list remains for the vanishing-schedule check. Each path logs
 * whether the cache was absent, stale, forced or reused, along with its age in seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Library;
using Library.Blocks;
using Library.Common;
using Library.Games;
using Library.Schedule;

namespace UI.Schedule
{
    public sealed class ScheduleService : IScheduleService, ICachedItem
    {
        private readonly IGameService _gameService;
        private readonly IBlocksService _blocksService;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// Handed to callers by reference. Add and remove calls are therefore visible through a
        /// list already returned, until a refetch replaces it.
        /// </summary>
        private List<IScheduleItem> _cachedSchedule;
        private DateTime? _scheduleTimestamp;

        private const int SCHEDULE_CACHE_MINUTES = 7;

        public ScheduleService(IGameService gameService, IBlocksService blocksService, IAnalytics analytics)
        {
            _gameService = gameService;
            _blocksService = blocksService;
            _analytics = analytics;
        }

        public async Task<IEnumerable<IScheduleItem>> GetSchedule(bool forceFresh = false)
        {
            var now = SystemTime.Now();
            if (forceFresh || !IsCacheValid(now))
            {
                // Both requests start before the await and run concurrently. If either fails, the
                // exception surfaces from WhenAll before the list or timestamp is touched.
                var gameTask = _gameService.GetGames(new GameSearchCriteria { GameFilterType = GameFilterType.All }); // get all game invitations
                var blockTask = _blocksService.GetBlocks();
                await Task.WhenAll(gameTask, blockTask);

                var fullSchedule = gameTask.Result.Games.Cast<IScheduleItem>().Concat(blockTask.Result.Blocks);
                if (_cachedSchedule != null && _cachedSchedule.Any() && !fullSchedule.Any() && _scheduleTimestamp != null)
                {
                    // Schedule went to zero! This shouldn't ever be true; no games, no blocks is very unexpected. Server might have gone rogue. Log an error in this case
                    _analytics.LogApiError("Schedule", string.Empty, "Schedule disappeared!");
                }

                _cachedSchedule = fullSchedule.ToList();


                if (_scheduleTimestamp != null)
                {
                    _analytics.LogUserAction(Constants.LoggerEventTypes.SCHEDULE, forceFresh ? "Schedule cache valid, but forced refreshing now" : "Schedule cache invalid, refreshing now", (int)(now - _scheduleTimestamp.Value).TotalSeconds);
                }
                else
                {
                    _analytics.LogUserAction(Constants.LoggerEventTypes.SCHEDULE, "Schedule cache absent, fetching now", 0);
                }

                // The timestamp advances only after a successful fetch.
                _scheduleTimestamp = now;
            }
            else
            {
                _analytics.LogUserAction(Constants.LoggerEventTypes.SCHEDULE, "Schedule cache valid, not refreshing", (int)(_scheduleTimestamp != null ? (now - _scheduleTimestamp.Value).TotalSeconds : 0));
            }

            return _cachedSchedule;
        }

        public void AddItemsToSchedule(IEnumerable<IScheduleItem> itemsToAdd)
        {
            foreach (var item in itemsToAdd)
            {
                // Requires an earlier GetSchedule, because the list stays null until the first
                // fetch.
                _cachedSchedule.Add(item);
            }
        }

        public void RemoveItemsFromSchedule(IEnumerable<IScheduleItem> itemsToRemove)
        {
            var toBeRemoved = new List<IScheduleItem>();
            // Matches use IsEqualForUpdate, so every cached item equal to any given item is
            // collected. Removal waits for a second pass because a List cannot change while it is
            // being enumerated.
            foreach (var cachedItem in _cachedSchedule)
            {
                foreach (var scheduleItem in itemsToRemove)
                {
                    if (cachedItem.IsEqualForUpdate(scheduleItem))
                    {
                        toBeRemoved.Add(cachedItem);
                    }
                }
            }

            foreach (var item in toBeRemoved)
            {
                _cachedSchedule.Remove(item);
            }
        }

        public bool IsScheduleCacheTimestampValid()
        {
            var now = SystemTime.Now();
            return IsCacheValid(now);
        }

        private bool IsCacheValid(DateTime now)
        {
            // Valid only with a timestamp and while now is at most seven minutes past it. A fetch
            // at 10:00 still counts at exactly 10:07:00, because the check uses >=.
            return _scheduleTimestamp != null && _scheduleTimestamp.Value.AddMinutes(SCHEDULE_CACHE_MINUTES) >= now;
        }

        public void ClearCache()
        {
            // The list itself is kept, so the next GetSchedule refetches but can still compare
            // against the previous items.
            _scheduleTimestamp = null;
        }
    }
}
