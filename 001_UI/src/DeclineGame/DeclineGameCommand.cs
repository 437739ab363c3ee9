/*
 * Sends a decline request for the game on the decline-message page, using that page model's game
 * details and typed reason. It then removes the game details page from navigation and pops back
 * with a game-declined event. The command can run only while the reason has non-whitespace text.
 */
using System.Threading.Tasks;
using Library.Games;
using UI.Common.AsyncCommand;
using UI.GameDetails;
using UI.Schedule;
using Xamarin.Forms;

namespace UI.DeclineGame
{
    public sealed class DeclineGameCommand : AsyncCommand<bool>, IDeclineGameCommand
    {
        public DeclineGameCommand(IGameService gameService) : base(o => DeclineGameAsync(gameService, o))
        {
        }

        private static async Task<bool> DeclineGameAsync(IGameService gameService, object o)
        {
            var pageModel = (IDeclineGameMessagePageModel) o;

            await gameService.DeclineGame(new DeclineGameRequest
            {
                Game = pageModel.GameDetails,
                DeclineReason = pageModel.DeclineReason
            });

            // Removing the details page first means the pop returns past it to the page
            // underneath.
            pageModel.CoreMethods.RemoveFromNavigation<GameDetailsPageModel>();
            await pageModel.CoreMethods.PopPageModel(ScheduleChangeEventType.GameDeclined);

            return true;
        }

        public override bool CanExecute(object parameter)
        {
            return base.CanExecute(parameter) && HasDeclineReason(parameter);
        }

        private static bool HasDeclineReason(object o)
        {
            return !string.IsNullOrWhiteSpace((o as IDeclineGameMessagePageModel)?.DeclineReason);
        }
    }
}
