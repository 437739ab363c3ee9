/*
 * Loads the full details for the game shown by the page model passed in as the parameter. It uses
 * that page model's GameOverview as the lookup and stores the result in its GameDetails, always
 * reporting true.
 */
using System;
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using Library.Contacts;
using Library.Games;

namespace UI.GameDetails
{
    public sealed class GetGameDetailsCommand : AsyncCommand<bool>, IGetGameDetailsCommand
    {
        public GetGameDetailsCommand(IGameService gameService)
            : base(o => GetGameDetailsAsync(gameService, o))
        {
        }

        private static async Task<bool> GetGameDetailsAsync(IGameService gameService, object o)
        {
            var pageModel = (IGameDetailsPageModel) o;
            pageModel.GameDetails = await gameService.GetGameDetails(pageModel.GameOverview);

            return true;
        }
    }
}
