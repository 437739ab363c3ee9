/*
 * Saves a new or edited block and updates the app's state to match. The request on the save block
 * page model gets the ids of the selected groups and is sent to the blocks service. The blocks it
 * returns are put into the local schedule, replacing the edited block if there was one. The
 * schedule page's dots and day are then refreshed, and the editor is closed with an added or
 * updated result. Finally an analytics event is logged that describes what kind of block it was.
 */
using System.Linq;
using System.Threading.Tasks;
using Library;
using Library.Blocks;
using Library.Common;
using UI.Common.AsyncCommand;
using UI.Schedule;

namespace UI.SaveBlock
{
    public sealed class SaveBlockCommand : AsyncCommand<bool>, ISaveBlockCommand
    {
        public SaveBlockCommand
        (
            IScheduleService scheduleService,
            IBlocksService blocksService,
            IAnalytics analytics
        ) : base
        (
            o => SaveBlockAsync(scheduleService, blocksService, analytics, o)
        )
        {
        }

        private static async Task<bool> SaveBlockAsync
            (
                IScheduleService scheduleService,
                IBlocksService blocksService,
                IAnalytics analytics,
                object o
            )
        {
            var pageModel = (ISaveBlockPageModel) o;
            var request = pageModel.SaveBlockRequest;

            // Where and Select are deferred, so GroupIds is a query over the current assignments
            // that runs only when it is enumerated, not a fixed copy.
            request.GroupIds =
                pageModel.GroupAssignments.Where(ga => ga.IsSelected)
                    .Select(ga => ga.Group.Id);

            // The service returns a result holding a set of blocks, not a single block; these are
            // what gets added to the schedule below.
            var blocks = await blocksService.SaveBlock(request);

            // When editing, the old block is removed before the returned blocks are added, so the
            // schedule doesn't show both the old and the new version.
            if (request.ExistingBlock != null)
            {
                scheduleService.RemoveItemsFromSchedule(new[] { request.ExistingBlock });
            }

            scheduleService.AddItemsToSchedule(blocks.Blocks);

            pageModel.SchedulePageModel.RefreshCalendarDots();
            pageModel.SchedulePageModel.UpdatedScheduleDay = request.StartDate;

            // The result passed back to the schedule page depends only on whether ExistingBlock is
            // set: BlockUpdated for an edit, BlockAdded for a new block.
            await pageModel.CoreMethods.PopPageModel
                (
                    request.ExistingBlock != null ?
                        ScheduleChangeEventType.BlockUpdated :
                        ScheduleChangeEventType.BlockAdded,
                    modal: false,
                    animate: true
                );

            // An update is logged first, whatever the all-day and repeat flags are. For a new
            // block, the combined all-day-and-repeat case is checked before either flag on its
            // own. For example, IsAllDay true with IsRepeat false logs "Create all day block".
            if (request.ExistingBlock != null)
            {
                analytics.LogUserAction(Constants.LoggerEventTypes.BLOCKS, "Block updated");
            }
            else if (request.IsAllDay && request.IsRepeat)
            {
                analytics.LogUserAction(Constants.LoggerEventTypes.BLOCKS, "Create all day repeating block");
            }
            else if (request.IsAllDay)
            {
                analytics.LogUserAction(Constants.LoggerEventTypes.BLOCKS, "Create all day block");
            }
            else if (request.IsRepeat)
            {
                analytics.LogUserAction(Constants.LoggerEventTypes.BLOCKS, "Create repeating block");
            }
            else
            {
                analytics.LogUserAction(Constants.LoggerEventTypes.BLOCKS, "Create block");
            }

            return true;
        }
    }
}
