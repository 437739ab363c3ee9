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
        /// Every filter except ShowAll keeps only games; blocks and empty items are dropped.
        /// </summary>
        public IEnumerable<IScheduleItem> FilterSchedule(IEnumerable<IScheduleItem> fullSchedule, GameFilterType filter)
        {
            switch (filter)
            {
                case GameFilterType.New:
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>().Where(g => g.InvitationStatus == InvitationStatus.New || g.InvitationStatus == InvitationStatus.Changed);
                case GameFilterType.Unreported:
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>().Where(g => g.NeedsPostgameReport);
                case GameFilterType.Paid:
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>().Where(g => g.IsPaid);
                // Unpaid counts only games that have already ended, so future games never show as
                // unpaid.
                case GameFilterType.Unpaid:
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>().Where(g => !g.IsPaid && g.EndTime < SystemTime.Now());
                case GameFilterType.Games:
                    return fullSchedule.Where(f => f is GameOverview).Cast<GameOverview>();
                // ShowAll and any other value return the input unchanged.
                default:
                    return fullSchedule;
            }
        }
    }
}
