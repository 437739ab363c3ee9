/*
 * Builds the check list of groups for the block editor. All groups are fetched from the contact
 * service and wrapped as BlockGroupAssignment items that start out selected. When an existing
 * block is being edited, groups it isn't assigned to are unchecked. A new block therefore starts
 * with every group selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Library.Contacts;
using UI.Common.AsyncCommand;

namespace UI.SaveBlock
{
    public sealed class PrepareGroupSelectionCommand : AsyncCommand<bool>, IPrepareGroupSelectionCommand
    {
        public PrepareGroupSelectionCommand(IContactService contactsService)
            : base
            (
                o => PrepareGroupSelectionAsync(contactsService, o)
            )
        {
        }

        private static async Task<bool> PrepareGroupSelectionAsync(IContactService contactService, object o)
        {
            ISaveBlockPageModel pageModel = (ISaveBlockPageModel) o;
            var groups = await contactService.GetGroups();

            // This replaces the whole list, so any selections made earlier are lost whenever this
            // command runs.
            pageModel.GroupAssignments = new List<BlockGroupAssignment>
            (
                groups.Select
                (
                    groupOverview =>
                        new BlockGroupAssignment
                        {
                            Group = groupOverview,
                            IsSelected = true
                        }
                )
            );

            // ExistingBlock is null for a new block, so in that case every group stays selected.
            var block = pageModel.SaveBlockRequest.ExistingBlock;
            if (block != null)
            {
                foreach (var groupAssignment in pageModel.GroupAssignments)
                {
                    // For example, with groups A, B and C, and a block assigned to A and C, only B
                    // ends up unchecked. The block's group ids are read again for each assignment.
                    if (!block.Groups.Select(g => g.GroupId).Contains(groupAssignment.Group.Id))
                    {
                        groupAssignment.IsSelected = false;
                    }
                }
            }

            return true;
        }
    }
}
