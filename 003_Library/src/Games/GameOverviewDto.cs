/*
 * Plain data carrier for a game summary: times and status as strings, sport, level and site names,
 * flags, and a nullable PaidDate, with no change notification.
 */
namespace Library.Games
{
    public sealed class GameOverviewDto
    {
        public string GameStart { get; set; }

        public string GameEnd { get; set; }

        public string GameStatus { get; set; }

        public string LevelName { get; set; }

        public InvitationStatus MyStatus { get; set; }

        public string SportName { get; set; }

        public string UniqueGameId { get; set; }

        public string SiteName { get; set; }

        public string SubSiteName { get; set; }

        public bool NeedsPostgameReport { get; set; }

        public bool IsHoldDate { get; set; }

        public System.DateTime? PaidDate {
            get;
            set;
        }
    }
}
