/*
 * A game details page model that can open contact details and a map. It holds the details, an
 * accepted-games count, a flag that triggers the acceptance message, and a schedule page model.
 * GameDetails is qualified because, here, the bare name means this namespace.
 */
using Library.Games;
using UI.Common.Commands;
using UI.Common.Wrappers;
using UI.ContactDetails;
using UI.Schedule;

namespace UI.GameDetails
{
    public interface IGameDetailsPageModel : IContactDetailsNavigationSource, IMapSourcePageModel
    {
        Library.Games.GameDetails GameDetails { get; set; }
        GameOverview GameOverview { get; }
        ISchedulePageModel SchedulePageModel { get; }
        int TotalAcceptedGames { get; set; }
        bool GameAcceptedSuccessMessageTrigger { get; set; }
    }
}
