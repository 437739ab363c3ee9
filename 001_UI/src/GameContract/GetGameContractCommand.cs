/*
 * Fetches the target game's contract HTML from IGameService and stores it in the page model's
 * GameContract. The parameter must be an IGameContractPageModel.
 */
using Library.Games;
using System;
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using Xamarin.Forms;

namespace UI.GameContract
{
    public sealed class GetGameContractCommand : AsyncCommand<bool>, IGetGameContractCommand
    {
        public GetGameContractCommand(IGameService gameService) : base(o => GetGameContractAsync(gameService, o))
        {
        }

        private static async Task<bool> GetGameContractAsync(IGameService gameService, object o)
        {
            var pageModel = (IGameContractPageModel)o;
            var htmlWebViewSource = pageModel.GameContract;
            // Writes into the existing source object, which GameContractPageModel creates in its
            // constructor.
            htmlWebViewSource.Html = await gameService.GetGameContract(pageModel.TargetGame);
            return true;
        }
    }
}
