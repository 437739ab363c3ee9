/*
 * Opens the game details page from the schedule, passing the schedule's
 * NavigationTargetScheduleItem as init data. After the push completes it clears that item, so it
 * is not reused.
 */
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.Schedule;

namespace UI.GameDetails
{
    public sealed class NavigateToGameDetailsCommand : AsyncCommand<bool>, INavigateToGameDetailsCommand
    {
        public NavigateToGameDetailsCommand()
            : base(NavigateToDetailsAsync)
        {
        }

        private static async Task<bool> NavigateToDetailsAsync(object o)
        {
            var pageModel = (ISchedulePageModel)o;
            // GameDetailsPageModel.Init casts this init data to GameOverview.
            await pageModel.CoreMethods.PushPageModel<GameDetailsPageModel>(pageModel.NavigationTargetScheduleItem);
            pageModel.NavigationTargetScheduleItem = null;

            return true;
        }
    }
}
