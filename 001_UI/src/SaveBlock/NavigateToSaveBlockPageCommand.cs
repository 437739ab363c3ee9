/*
 * Opens the save-block page from a schedule page model and picks what to pass as its init data.
 * When the schedule is in list mode or has a target schedule item, that item is passed and then
 * cleared. Otherwise the selected day is passed. The command always reports true.
 */
using System.Threading.Tasks;
using FreshMvvm;
using UI.Common.AsyncCommand;
using UI.Schedule;

namespace UI.SaveBlock
{
    // ReSharper disable once ClassNeverInstantiated.Global
    //Object instantiated by IOC
    public sealed class NavigateToSaveBlockPageCommand : AsyncCommand<bool>, INavigateToSaveBlockPageCommand
    {
        public NavigateToSaveBlockPageCommand() : base(NavigateToSaveBlockPageAsync)
        {
        }

        private static async Task<bool> NavigateToSaveBlockPageAsync(object o)
        {
            // The cast throws if the command parameter is not an ISchedulePageModel.
            var pageModel = (ISchedulePageModel) o;

            // In list mode the target item is pushed even when it is null, and a null value makes
            // SaveBlockPageModel.Init treat the page as a new block.
            if (pageModel.IsListMode)
            {
                await pageModel.CoreMethods.PushPageModel<SaveBlockPageModel>(pageModel.NavigationTargetScheduleItem);
                // Cleared after the push so a later navigation does not reuse the same item.
                pageModel.NavigationTargetScheduleItem = null;
                return true;
            }

            if (pageModel.NavigationTargetScheduleItem != null)
            {
                await pageModel.CoreMethods.PushPageModel<SaveBlockPageModel>(pageModel.NavigationTargetScheduleItem);
                pageModel.NavigationTargetScheduleItem = null;
                return true;
            }
            // SaveBlockPageModel.Init uses this value as the new block's start date only when it
            // is a DateTime.
            await pageModel.CoreMethods.PushPageModel<SaveBlockPageModel>(pageModel.SelectedDay, false);
            return true;
        }
    }
}
