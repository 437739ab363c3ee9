/*
 * Narrows a flat list of schedule items to those matching a game filter type, returning deferred
 * LINQ queries over the input.
 */
using System.Collections.Generic;
using System.Linq;
using Library.Common;
using Library.Games;
using Library.Schedule;

namespace UI.Schedule
{
    public sealed class ScheduleFilterHelper : IScheduleFilterHelper
    {
        /// <summary>
        /// Every filter except All keeps only games; blocks and empty items are dropped.
        /// </summary>
        public IEnumerable<IScheduleItem> FilterSchedule(IEnumerable<IScheduleItem> fullSchedule, GameFilterType filter)
        {
            switch (filter)
            {
                case GameFilterType.Unaccepted:
                    // Both Pending and Notified count as not yet accepted.
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>().Where(g => g.InvitationStatus == InvitationStatus.Pending || g.InvitationStatus == InvitationStatus.Notified);
                case GameFilterType.PostGame:
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>().Where(g => g.NeedsPostgameReport);
                case GameFilterType.Paid:
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>().Where(g => g.IsPaid);
                case GameFilterType.Unpaid:
                    // Only games that have already ended count as unpaid. Because the query is
                    // deferred, the current time is read when the result is enumerated. For
                    // example, a game ending at 14:00 is excluded if enumerated at 13:00 and
                    // included at 15:00.
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>().Where(g => !g.IsPaid && g.EndTime < SystemTime.Now());
                case GameFilterType.GamesOnly:
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>();
                // All and any other value return the input unchanged.
                default:
                    return fullSchedule;
            }
        }
    }
}
