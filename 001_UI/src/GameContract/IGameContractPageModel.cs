/*
 * Holds a target game and its contract as HTML web view source for a navigable page. GameDetails
 * is qualified because, in namespace UI, the bare name resolves to UI.GameDetails.
 */
using Library.Games;
using UI.Common.Wrappers;
using Xamarin.Forms;

namespace UI.GameContract
{
    public interface IGameContractPageModel : INavigablePageModel
    {
        Library.Games.GameDetails TargetGame { get; set; }
        HtmlWebViewSource GameContract { get; set; }
    }
}
