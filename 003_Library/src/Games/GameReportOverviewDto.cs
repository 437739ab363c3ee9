/*
 * Report summary DTO holding the permission status, both scores as strings, and a comment.
 */
namespace Library.Games
{
    public sealed class GameReportOverviewDto
    {
        public PostgameReportPermission ActionStatus { get; set; }
        public string HomeScore { get; set; }
        public string AwayScore { get; set; }
        public string Comment { get; set; }
    }
}
