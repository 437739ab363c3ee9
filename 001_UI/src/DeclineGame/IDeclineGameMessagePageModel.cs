/*
 * Exposes a decline reason and the game's details to a navigable page. GameDetails is qualified
 * because, in namespace UI, the bare name means the UI.GameDetails namespace.
 */
using Library.Games;
using UI.Common.Wrappers;

namespace UI.DeclineGame
{
    public interface IDeclineGameMessagePageModel : INavigablePageModel
    {
        string DeclineReason { get; }
        Library.Games.GameDetails GameDetails { get; }
    }
}
