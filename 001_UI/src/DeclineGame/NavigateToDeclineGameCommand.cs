/*
 * Opens the decline-message page from the game details page, passing along the current game's
 * details.
 */
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.GameDetails;

namespace UI.DeclineGame
{
    public sealed class NavigateToDeclineGameCommand : AsyncCommand<bool>, INavigateToDeclineGameCommand
    {
        public NavigateToDeclineGameCommand() : base(Navigate)
        {
        }

        private static async Task<bool> Navigate(object o)
        {
            // The parameter must be the details page model, or this cast throws.
            var pageModel = (IGameDetailsPageModel)o;

            await pageModel.CoreMethods.PushPageModel<DeclineGameMessagePageModel>(pageModel.GameDetails);

            return true;
        }
    }
}
