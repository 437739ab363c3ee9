/*
 * A schedule item that is a game, with sport, level and site names added.
 */
using Library.Schedule;

namespace Library.Games
{
    public interface IGame : IScheduleItem
    {
        string Sport { get; set; }
        string Level { get; set; }
        string SiteName { get; set; }
        string SubsiteName { get; set; }
    }
}
