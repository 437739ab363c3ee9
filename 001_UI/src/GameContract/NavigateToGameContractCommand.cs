/*
 * Opens the contract page from a game details page model and passes that model's GameDetails as
 * navigation data.
 */
using UI.Common.AsyncCommand;
using System;
using System.Threading.Tasks;
using UI.GameDetails;

namespace UI.GameContract
{
    public sealed class NavigateToGameContractCommand : AsyncCommand<bool>, INavigateToGameContractCommand
    {
        public NavigateToGameContractCommand() : base(NavigateToGameContractAsync)
        {
        }

        private static async Task<bool> NavigateToGameContractAsync(object o)
        {
            var pageModel = (IGameDetailsPageModel)o;
            // That data arrives as initData in GameContractPageModel.Init; false and true mean
            // non-modal and animated.
            await pageModel.CoreMethods.PushPageModel<GameContractPageModel>(pageModel.GameDetails, false, true);
            return true;
        }
    }
}
