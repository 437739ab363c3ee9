/*
 * Save-block page model: a read-only save request, settable group assignments for the block, and
 * access to a schedule page model.
 */
using System.Collections.Generic;
using Library.Blocks;
using UI.Common.Wrappers;
using UI.Schedule;

namespace UI.SaveBlock
{
    public interface ISaveBlockPageModel : INavigablePageModel
    {
        SaveBlockRequest SaveBlockRequest { get; }
        List<BlockGroupAssignment> GroupAssignments { get; set; }
        ISchedulePageModel SchedulePageModel { get; }
    }
}
