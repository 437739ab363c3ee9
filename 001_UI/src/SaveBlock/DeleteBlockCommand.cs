/*
 * Deletes the block being edited after the user confirms. It runs against the save block page
 * model: it asks for confirmation, deletes the block's group associations through the blocks
 * service, and removes the block from the locally held schedule. It then refreshes the schedule
 * page's calendar dots and selected day, closes the editor with a BlockDeleted result, and logs
 * the action.
 */
using System.Threading.Tasks;
using Library;
using Library.Blocks;
using Library.Common;
using UI.Common.AsyncCommand;
using UI.Schedule;

namespace UI.SaveBlock
{
    public sealed class DeleteBlockCommand : AsyncCommand<bool>, IDeleteBlockCommand
    {
        public DeleteBlockCommand
        (
            IScheduleService scheduleService,
            IBlocksService blocksService,
            IAnalytics analytics
        ) : base
        (
            o => DeleteBlockAsync(scheduleService, blocksService, analytics, o)
        )
        {
        }

        private static async Task<bool> DeleteBlockAsync(IScheduleService scheduleService, IBlocksService blocksService, IAnalytics analytics, object arg)
        {
            ISaveBlockPageModel pageModel = (ISaveBlockPageModel) arg;

            // The alert returns true only when "Delete" is chosen; choosing Cancel skips every
            // step below and still returns true.
            bool wasConfirmed = await pageModel.CoreMethods.DisplayAlert("Delete Block?", "Are you sure you want to delete this block?", "Delete", "Cancel");

            if (wasConfirmed)
            {
                // The request carries all of the block's group associations. ExistingBlock must be
                // set, so this command only applies when an existing block is being edited.
                await blocksService.DeleteBlocks(new DeleteBlockRequest
                {
                    BlockGroupAssociations = pageModel.SaveBlockRequest.ExistingBlock.Groups
                });

                // The local schedule is changed only after the server delete has been awaited, so
                // if that call throws, the schedule, the page and the analytics are left as they
                // were.
                scheduleService.RemoveItemsFromSchedule(new[] { pageModel.SaveBlockRequest.ExistingBlock });

                pageModel.SchedulePageModel.RefreshCalendarDots();
                // Points the schedule at the deleted block's start date so that day is shown again
                // when the page is popped.
                pageModel.SchedulePageModel.UpdatedScheduleDay = pageModel.SaveBlockRequest.StartDate;

                await pageModel.CoreMethods.PopPageModel
                    (
                        ScheduleChangeEventType.BlockDeleted,
                        modal: false,
                        animate: true
                    );

                // The log entry is written after the page is popped, once every earlier step has
                // completed.
                analytics.LogUserAction(Constants.LoggerEventTypes.BLOCKS, "Block deleted");
            }

            return true;
        }
    }
}
