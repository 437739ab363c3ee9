/*
 * A navigable page model that exposes game details for the postgame report page. GameDetails is
 * qualified because, in namespace UI, the bare name means the UI.GameDetails namespace.
 */
using Library.Games;
using UI.Common.Wrappers;

namespace UI.PostgameReport
{
    public interface IPostgameReportPageModel : INavigablePageModel
    {
        Library.Games.GameDetails GameDetails { get; }
    }
}
