/*
 * Block-group links to remove, sent to the delete endpoint by BlocksService.
 */
using System.Collections.Generic;

namespace Library.Blocks
{
    public sealed class DeleteBlockRequest
    {
        public IEnumerable<BlockGroupAssociation> BlockGroupAssociations { get; set; }
    }
}
